using System.Text.Json;
using Activation;
using Resources;
using Xunit;

namespace SOLMEVIO.Tools.Tests;

[Collection("LicenseServer")]
public class ServerJobTests(LicenseServerFixture server)
{
    [Fact]
    public async Task ActivateAsync_RefusesBlanksLocally_AndPassesOnTheServersRefusal()
    {
        var license = new AppLicenseCore(TestLicense.Options(server.Url));
        license.Initialize();

        // A blank key and a blank email are refused locally with the same message.
        Assert.Equal((false, StringTable.StringResource108()), await license.ActivateAsync(" ", "user@example.com"));
        Assert.Equal((false, StringTable.StringResource108()), await license.ActivateAsync("KEY-123", ""));

        var (ok, message) = await license.ActivateAsync("KEY-123", "user@example.com");
        Assert.False(ok);
        Assert.Contains("'KEY-123'", message);
        // The message holds the key from the server's 404 body but no JSON braces, so only the
        // error text is passed on.
        Assert.DoesNotContain("{", message);
        Assert.Equal(LicenseStatus.NotLicensed, license.Status);
        Assert.False(File.Exists(license.LicenseFilePath));
    }

    [Fact]
    public async Task ActivateAsync_FallsBackAfterATransportFailure()
    {
        var options = TestLicense.Options();
        // Clearing ApiUrlOverride puts the primary and fallback URLs into use.
        options.ApiUrlOverride = null;
        options.PrimaryApiUrl = TestLicense.DeadUrl();
        options.FallbackApiUrl = server.Url;
        var (ok, message) = await new AppLicenseCore(options).ActivateAsync("KEY-123", "user@example.com");
        Assert.False(ok);
        Assert.Contains("'KEY-123'", message);

        // With both URLs dead, the message begins with a string-table text rather than a server
        // error.
        options.FallbackApiUrl = TestLicense.DeadUrl();
        (ok, message) = await new AppLicenseCore(options).ActivateAsync("KEY-123", "user@example.com");
        Assert.False(ok);
        Assert.StartsWith(StringTable.StringResource132(), message);
    }

    [Fact]
    public async Task StartTrialAsync_RefusesLocally_ThenWritesTheStubBeforeAskingTheServer()
    {
        var options = TestLicense.Options(server.Url);
        options.MachineIdOverride = () => "machine-1";
        options.TrialOffered = false;
        var license = new AppLicenseCore(options);

        Assert.Equal((false, StringTable.StringResource112() + license.DisplayName + StringTable.StringResource46()), await license.StartTrialAsync("user@example.com"));
        options.TrialOffered = true;
        Assert.Equal((false, StringTable.StringResource113()), await license.StartTrialAsync("user@localhost"));
        // Neither local refusal writes the licence file.
        Assert.False(File.Exists(license.LicenseFilePath));

        var (ok, message) = await license.StartTrialAsync("user@example.com");

        Assert.False(ok);
        Assert.Contains("user@example.com", message);
        // The server refused the trial, yet a stub with the app name, this machine's install id
        // and an empty token was written and is left in place.
        var stub = JsonSerializer.Deserialize<CachedLicense>(File.ReadAllText(license.LicenseFilePath));
        Assert.Equal("TestApp", stub.AppName);
        Assert.Equal(license.MachineInstallId(), stub.InstallId);
        Assert.Equal("", stub.Token);
        Assert.Equal(LicenseStatus.NotLicensed, license.Status);
    }

    [Fact]
    public async Task Revalidation_SkipsWhenNotLicensed_AndDropsARevokedToken()
    {
        var license = new AppLicenseCore(TestLicense.Options(server.Url));
        license.Initialize();
        // With no licence loaded, RevalidateIfDueAsync returns false.
        Assert.False(await license.RevalidateIfDueAsync());

        TestLicense.WriteLicenseFile(license.LicenseFilePath, "TestApp", token: null);
        // A licence file with no token survives revalidation.
        Assert.Equal(LicenseStatus.NotLicensed, await LicenseManager.RevalidateAsync());
        Assert.True(File.Exists(license.LicenseFilePath));

        TestLicense.WriteLicenseFile(license.LicenseFilePath, "TestApp", "header.payload.signature");
        Assert.Equal(LicenseStatus.NotLicensed, await LicenseManager.RevalidateAsync());
        Assert.False(File.Exists(license.LicenseFilePath));
        Assert.Equal(LicenseStatus.NotLicensed, license.Status);
    }
}
