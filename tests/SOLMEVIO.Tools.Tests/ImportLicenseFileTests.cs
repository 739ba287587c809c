/*
 * Checks that importing a licence file fails for a missing file, a non-JSON file, a file
 * registered to another app and a matching file on this build. It also checks that a refused
 * import leaves the current licence file and the not-licensed status untouched.
 */
using Xunit;

namespace SOLMEVIO.Tools.Tests;

public class ImportLicenseFileTests
{
    [Fact]
    public async Task ImportLicenseFileAsync_RefusesBadFiles_OtherApps_AndThisUnsignedBuild()
    {
        var license = new AppLicenseCore(TestLicense.Options());
        license.Initialize();
        string folder = Path.GetDirectoryName(license.LicenseFilePath);
        string notJson = Path.Combine(folder, "not-json.txt");
        File.WriteAllText(notJson, "not a licence");

        // A missing file and a file that isn't JSON give the same format message, so the result
        // can't tell them apart.
        Assert.Equal((false, "Invalid license file format."), await license.ImportLicenseFileAsync(Path.Combine(folder, "missing.json")));
        Assert.Equal((false, "Invalid license file format."), await license.ImportLicenseFileAsync(notJson));

        string token = TestLicense.Token(new LicenseVerifier.AppLicensePayload { AppName = "TestApp", ExpiryUtc = DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeSeconds() });
        string otherApp = Path.Combine(folder, "other.json");
        TestLicense.WriteLicenseFile(otherApp, "OtherApp", token);
        Assert.Equal((false, "This license is registered for 'OtherApp', not 'TestApp'."), await license.ImportLicenseFileAsync(otherApp));

        // Seeds the target path so the last assertions can show that the refused import didn't
        // overwrite it.
        File.WriteAllText(license.LicenseFilePath, "previous licence");
        string thisApp = Path.Combine(folder, "this.json");
        TestLicense.WriteLicenseFile(thisApp, "TestApp", token);
        Assert.Equal((false, "Add-Public-Key, assembly was patched!: SOLMEVIO.Tools"), await license.ImportLicenseFileAsync(thisApp));
        Assert.Equal("previous licence", File.ReadAllText(license.LicenseFilePath));
        Assert.Equal(LicenseStatus.NotLicensed, license.Status);
    }
}
