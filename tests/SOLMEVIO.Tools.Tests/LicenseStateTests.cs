/*
 * Exercises AppLicenseCore's local state and helpers with no server involved: status with no
 * licence file, details read from a token payload, install ids, display names, email checks and
 * error-text cleanup. Each test gets fresh options with its own temp licence path. Several tests
 * change the options object after the core is built and expect later calls to see the change.
 */
using Resources;
using Xunit;

namespace SOLMEVIO.Tools.Tests;

public class LicenseStateTests
{
    [Fact]
    public void Initialize_WithNoLicenseFile_IsNotLicensedAndOffersTrial()
    {
        var options = TestLicense.Options();
        var license = new AppLicenseCore(options);

        license.Initialize();

        Assert.Equal(LicenseStatus.NotLicensed, license.Status);
        Assert.Equal(AppLicenseTier.None, license.Tier);
        Assert.False(license.IsAllowedToRun);
        Assert.True(license.CanStartTrial);
        string trialOffered = license.StatusText();
        // Turning off the trial offer must change the text, and a custom NotLicensedText then
        // replaces it entirely.
        options.TrialOffered = false;
        Assert.NotEqual(trialOffered, license.StatusText());
        options.NotLicensedText = "Read-only mode";
        Assert.Equal("Read-only mode", license.StatusText());
    }

    [Fact]
    public void Details_ReadTheTokenPayload_AndAnExpiredTokenChangesTheStatusText()
    {
        var options = TestLicense.Options();
        var license = new AppLicenseCore(options);
        var issued = DateTimeOffset.UtcNow.AddDays(-30);
        var expired = DateTimeOffset.UtcNow.AddDays(-1);
        var payload = new LicenseVerifier.AppLicensePayload
        {
            AppName = "TestApp",
            Customer = "Acme Ltd",
            CustomerEmail = "buyer@acme.test",
            Features = new() { ["type"] = "Professional" },
            IssuedAtUtc = issued.ToUnixTimeSeconds(),
            ExpiryUtc = expired.ToUnixTimeSeconds(),
        };
        // The token carries a literal signature and an unknown key id, yet Details still returns
        // its payload fields, so details don't depend on the token verifying.
        TestLicense.WriteLicenseFile(license.LicenseFilePath, "TestApp", TestLicense.Token(payload));
        license.Initialize();

        var details = license.Details();

        Assert.Equal("TestApp", details.Application);
        Assert.Equal("buyer@acme.test", details.LicensedTo);
        Assert.Equal("Acme Ltd", details.Customer);
        Assert.Equal("Professional", details.Type);
        Assert.Equal(issued.ToUnixTimeSeconds(), details.Issued?.ToUnixTimeSeconds());
        Assert.Equal(expired.ToUnixTimeSeconds(), details.Expires?.ToUnixTimeSeconds());
        Assert.Equal(details.Expires, license.ExpiresUtc());
        string expiredText = license.StatusText();

        // The file is rewritten without calling Initialize again, yet StatusText changes, so the
        // text follows the file's current contents; the day count and warning still come back null
        // for this token even with ten days left.
        payload.ExpiryUtc = DateTimeOffset.UtcNow.AddDays(10).ToUnixTimeSeconds();
        TestLicense.WriteLicenseFile(license.LicenseFilePath, "TestApp", TestLicense.Token(payload));
        Assert.NotEqual(expiredText, license.StatusText());
        Assert.Null(license.FullLicenseDaysRemaining());
        Assert.Null(license.ExpiryWarning());

        // With the file gone, Details and ExpiresUtc both return null without a fresh Initialize.
        File.Delete(license.LicenseFilePath);
        Assert.Null(license.Details());
        Assert.Null(license.ExpiresUtc());
    }

    [Fact]
    public void MachineInstallId_HashesProductAndMachine_OrIsFreshWithoutMachineId()
    {
        var options = TestLicense.Options();
        var license = new AppLicenseCore(options);
        // With no machine id override, two calls give different ids, each a valid GUID.
        Assert.NotEqual(license.MachineInstallId(), license.MachineInstallId());
        Assert.True(Guid.TryParse(license.MachineInstallId(), out _));

        // With an override, the id is 32 lowercase hex digits, and " ABC " gives the same id as
        // "abc", so surrounding spaces and case don't count; changing ProductKey changes the id.
        options.MachineIdOverride = () => " ABC ";
        string id = license.MachineInstallId();
        Assert.Matches("^[0-9a-f]{32}$", id);
        options.MachineIdOverride = () => "abc";
        Assert.Equal(id, license.MachineInstallId());
        options.ProductKey = "OtherApp";
        Assert.NotEqual(id, license.MachineInstallId());
    }

    [Fact]
    public void DisplayNameOf_UsesMappedName_ThenDisplayName_ThenTheKey()
    {
        var options = TestLicense.Options();
        options.DisplayName = "Test App";
        options.ProductDisplayNames["pro"] = "Test App Pro";
        // A whitespace-only mapping for TestApp is passed over in favour of DisplayName. Lookup
        // ignores case, since "PRO" finds the "pro" entry, and an unmapped key comes back
        // unchanged.
        options.ProductDisplayNames["TestApp"] = " ";
        var license = new AppLicenseCore(options);

        Assert.Equal("Test App Pro", license.DisplayNameOf("PRO"));
        Assert.Equal("Test App", license.DisplayNameOf("testapp"));
        Assert.Equal("Unknown", license.DisplayNameOf("Unknown"));
    }

    [Fact]
    public void IsValidEmail_AcceptsOnlyPlainAddressesWithADottedHost()
    {
        // Surrounding spaces are accepted, but a name-and-brackets form, a host with no dot and a
        // blank string are all refused.
        Assert.True(AppLicenseCore.IsValidEmail(" user@example.com "));
        Assert.False(AppLicenseCore.IsValidEmail("User <user@example.com>"));
        Assert.False(AppLicenseCore.IsValidEmail("user@localhost"));
        Assert.False(AppLicenseCore.IsValidEmail(" "));
    }

    [Fact]
    public void CleanError_ReadsJsonFields_UnquotesStrings_AndTrimsText()
    {
        // A JSON body's error, message, title or detail string becomes the text, and a numeric
        // code field is passed over. A bare JSON string loses its quotes, plain text is trimmed,
        // and blank text falls back to a string-table message.
        Assert.Equal("bad key", AppLicenseCore.CleanError("""{"error":"bad key"}"""));
        Assert.Equal("try later", AppLicenseCore.CleanError("""{"message":"try later"}"""));
        Assert.Equal("Forbidden", AppLicenseCore.CleanError("""{"code":4,"title":"Forbidden"}"""));
        Assert.Equal("details", AppLicenseCore.CleanError("""{"detail":"details"}"""));
        Assert.Equal("quoted", AppLicenseCore.CleanError("\"quoted\""));
        Assert.Equal("plain text", AppLicenseCore.CleanError("  plain text \n"));
        Assert.Equal(StringTable.StringResource50(), AppLicenseCore.CleanError(" "));
    }
}
