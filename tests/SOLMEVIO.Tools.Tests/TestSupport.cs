using System.Net;
using System.Net.Sockets;
using SOLMEVIO.Tools;
using Xunit;

// LicenseManager and LicenseVerifier hold static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOLMEVIO.Tools.Tests;

internal static class TestLicense
{
    /// <summary>Options for an app whose licence file lies in a fresh temp folder, with the
    /// licensing server pointed at <paramref name="apiUrl"/> or at a loopback port where nothing listens.</summary>
    internal static AppLicenseOptions Options(string apiUrl = null)
    {
        string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "license.json");
        string url = apiUrl ?? DeadUrl();
        return new AppLicenseOptions { ProductKey = "TestApp", LicenseFilePath = () => path, ApiUrlOverride = () => url };
    }

    internal static string DeadUrl() => "http://127.0.0.1:" + FreePort();

    internal static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
