using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using Activation;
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

    /// <summary>An unsigned token: header, payload and signature as base64url.</summary>
    internal static string Token(LicenseVerifier.AppLicensePayload payload, string header = """{"typ":"JWT","alg":"EdDSA","kid":"k1"}""") =>
        $"{Base64Url(header)}.{Base64Url(JsonSerializer.Serialize(payload))}.{Base64Url("signature")}";

    internal static string Base64Url(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    /// <summary>Writes a licence file in the library's own format.</summary>
    internal static void WriteLicenseFile(string path, string appName, string token) =>
        File.WriteAllText(path, JsonSerializer.Serialize(new CachedLicense { AppName = appName, InstallId = "install-1", LicenseType = "full", Token = token, KeyId = "k1", PublicKeyPem = "pem" }));
}

/// <summary>Starts the licensing server's stand-in (stubs/LicenseServer) once, on a free loopback port.</summary>
public sealed class LicenseServerFixture : IDisposable
{
    private readonly Process _server;

    public string Url { get; }

    public LicenseServerFixture()
    {
        int port = TestLicense.FreePort();
        Url = "http://127.0.0.1:" + port;
        var start = new ProcessStartInfo("dotnet", $"LicenseServer.dll --urls {Url}") { WorkingDirectory = AppContext.BaseDirectory };
        start.Environment["Logging__LogLevel__Default"] = "Warning";
        _server = Process.Start(start);
        for (int attempt = 0; attempt < 150; attempt++)
        {
            try { using var client = new TcpClient("127.0.0.1", port); return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        Dispose();
        throw new InvalidOperationException("The licensing server's stand-in did not start.");
    }

    public void Dispose()
    {
        _server.Kill();
        _server.Dispose();
    }
}

[CollectionDefinition("LicenseServer")]
public sealed class LicenseServerCollection : ICollectionFixture<LicenseServerFixture>;
