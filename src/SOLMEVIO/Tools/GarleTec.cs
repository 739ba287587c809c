namespace SOLMEVIO.Tools
{
    /// <summary>
    /// None is the default value, so an unset tier unlocks nothing.
    /// </summary>
    public enum AppLicenseTier
    {
        None,
        Trial,
        Licensed
    }

    /// <summary>
    /// Detailed status behind the tier; TrialExpired stays distinct from NotLicensed though neither
    /// holds a license.
    /// </summary>
    public enum LicenseStatus
    {
        NotLicensed,   // no trial started, no license key
        FullLicense,   // valid license key
        TrialActive,   // trial in progress
        TrialExpired   // trial period over, no license
    }
}
