/*
 * Checks LicenseVerifier's static API on TestLicense tokens, which carry a literal signature and,
 * by default, key id k1. Header problems are reported first. Since this build refuses every added
 * trust key, even a well-formed token ends with an unrecognized key id.
 */
using Xunit;

namespace SOLMEVIO.Tools.Tests;

public class LicenseVerifierTests
{
    private static readonly LicenseVerifier.AppLicensePayload Payload = new() { AppName = "TestApp", ExpiryUtc = DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeSeconds() };

    [Fact]
    public void VerifyLicense_NamesEachHeaderFailure()
    {
        // A two-part string fails on format, while alg "none" and a lowercase "jwt" typ both count
        // as unsupported.
        Assert.Equal("Invalid token format", LicenseVerifier.VerifyLicense("a.b", "TestApp").Error);
        Assert.Equal("Unsupported or unsigned algorithm", LicenseVerifier.VerifyLicense(TestLicense.Token(Payload, """{"typ":"JWT","alg":"none","kid":"k1"}"""), "TestApp").Error);
        Assert.Equal("Unsupported or unsigned algorithm", LicenseVerifier.VerifyLicense(TestLicense.Token(Payload, """{"typ":"jwt","alg":"EdDSA","kid":"k1"}"""), "TestApp").Error);
        Assert.Equal("Missing key id (kid)", LicenseVerifier.VerifyLicense(TestLicense.Token(Payload, """{"typ":"JWT","alg":"EdDSA"}"""), "TestApp").Error);
        var unknown = LicenseVerifier.VerifyLicense(TestLicense.Token(Payload, """{"typ":"JWT","alg":"EdDSA","kid":"unknown-kid"}"""), "TestApp");
        Assert.False(unknown.IsValid);
        Assert.Equal("Unrecognized signing key id: unknown-kid", unknown.Error);
        Assert.Null(unknown.Claims);
    }

    [Fact]
    public void SetLicense_KeepsThePairForRechecks_UntilCleared()
    {
        string token = TestLicense.Token(Payload);

        // SetLicense keeps the failed result as LastVerificationResult, and IsLicenseValid stays
        // false.
        var set = LicenseVerifier.SetLicense(token, "TestApp");

        Assert.False(set.IsValid);
        Assert.Equal("Unrecognized signing key id: k1", set.Error);
        Assert.False(LicenseVerifier.IsLicenseValid());
        Assert.Equal(set.Error, LicenseVerifier.LastVerificationResult?.Error);
        // ClearLicense empties the kept result, and a later IsLicenseValid call doesn't bring it
        // back.
        LicenseVerifier.ClearLicense();
        Assert.Null(LicenseVerifier.LastVerificationResult);
        Assert.False(LicenseVerifier.IsLicenseValid());
        Assert.Null(LicenseVerifier.LastVerificationResult);
    }

    [Fact]
    public void TrustKeys_AreRefusedToThisUnsignedBuild()
    {
        // Both ways of adding a trust key throw UnauthorizedAccessException on this build.
        Assert.Throws<UnauthorizedAccessException>(() => LicenseVerifier.AddPublicKey("k1", "pem"));
        Assert.Throws<UnauthorizedAccessException>(() => LicenseVerifier.ConfigurePublicKeys(new() { ["k1"] = "pem" }));
    }
}
