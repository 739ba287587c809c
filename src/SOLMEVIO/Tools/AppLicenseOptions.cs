/*
 * Holds mutable settings where each property has a default except the two required members, which
 * any object initializer must set, though ProductKey may still be set to null.
 */
namespace SOLMEVIO.Tools;

/// <summary>
/// Configuration for <see cref="AppLicenseCore.Initialize"/>. Only
/// <see cref="ProductKey"/> and <see cref="LicenseFilePath"/> are required.
/// </summary>
public sealed class AppLicenseOptions
{
    /// <summary>
    /// These constants also seed PrimaryApiUrl and FallbackApiUrl; being const, their values are
    /// copied into referencing assemblies at compile time.
    /// </summary>
    public const string DefaultPrimaryApiUrl = "https://api-primary.example";
    public const string DefaultFallbackApiUrl = "https://api-fallback.example";
    public required string? ProductKey { get; set; }
    public IList<string> AdditionalProductKeys { get; set; } = new List<string>();
    public string? DisplayName { get; set; }
    /// <summary>
    /// Keys ignore letter case, so names differing only in case collide.
    /// </summary>
    public IDictionary<string, string> ProductDisplayNames { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    public bool ShowProductNameInStatus { get; set; } = false;
    /// <summary>
    /// The three URLs default to empty strings, not null.
    /// </summary>
    public string PurchaseUrl { get; set; } = string.Empty;
    public string PrivacyUrl { get; set; } = string.Empty;
    public string SupportUrl { get; set; } = string.Empty;
    public bool TrialOffered { get; set; } = true;
    public int TrialDays { get; set; } = 7;
    public string? FreeTierDescription { get; set; }
    public string? TrialStatusSuffix { get; set; }
    public string? NotLicensedText { get; set; }
    /// <summary>
    /// Primary license policy endpoint.
    /// </summary>
    public string? PrimaryApiUrl { get; set; } = DefaultPrimaryApiUrl;
    /// <summary>
    /// Backup license policy endpoint.
    /// </summary>
    public string? FallbackApiUrl { get; set; } = DefaultFallbackApiUrl;
    public Func<string?>? ApiUrlOverride { get; set; }
    public Func<string?>? MachineIdOverride { get; set; }
    public Action? BeforeInitialize { get; set; }
    public TimeSpan RevalidateInterval { get; set; } = TimeSpan.FromHours(12);
    public bool PersistRevalidationStamp { get; set; } = false;
    /// <summary>
    /// Null by default, unlike RevalidateInterval, which starts at twelve hours.
    /// </summary>
    public TimeSpan? RevalidateTimeout { get; set; }
    public int ClockRetries { get; set; } = 8;
    public TimeSpan ClockRetryDelay { get; set; } = TimeSpan.FromSeconds(1.5);
    public int TrialWarningDays { get; set; } = 3;
    public int LicenseWarningDays { get; set; } = 30;
    public string? AppVersion { get; set; }
    /// <summary>
    /// A delegate rather than a string, so the path is computed only when invoked and may itself be
    /// null.
    /// </summary>
    public required Func<string?> LicenseFilePath { get; set; }
    public IDictionary<string, string> PinnedKeys { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    public bool RequirePinnedKeys { get; set; } = false;
}
