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
        options.TrialOffered = false;
        Assert.NotEqual(trialOffered, license.StatusText());
        options.NotLicensedText = "Read-only mode";
        Assert.Equal("Read-only mode", license.StatusText());
    }
}
