/*
 * Data shapes for the licensing service. ActivationResponse is read from successful activation and
 * trial replies, and CachedLicense is what LicenseFile writes to disk and reads back.
 */
using System;
using System.Text.Json.Serialization;

namespace Activation;

internal sealed class ActivationResponse
{
    [JsonPropertyName("token")]
    public string Token { get; set; }

    [JsonPropertyName("kid")]
    public string KeyId { get; set; }

    [JsonPropertyName("publicKeyPem")]
    public string PublicKeyPem { get; set; }

    [JsonPropertyName("licenseType")]
    public string LicenseType { get; set; }

    [JsonPropertyName("expiresUtcUnix")]
    public long ExpiresUtcUnix { get; set; }

    [JsonPropertyName("daysRemaining")]
    public int DaysRemaining { get; set; }
}

/// <summary>
/// Repeats the token, kid and publicKeyPem fields of ActivationResponse alongside local details,
/// with CachedAt kept as a DateTimeOffset.
/// </summary>
internal sealed class CachedLicense
{
    [JsonPropertyName("appName")]
    public string AppName { get; set; }

    [JsonPropertyName("installId")]
    public string InstallId { get; set; }

    [JsonPropertyName("licenseType")]
    public string LicenseType { get; set; }

    [JsonPropertyName("token")]
    public string Token { get; set; }

    [JsonPropertyName("kid")]
    public string KeyId { get; set; }

    [JsonPropertyName("publicKeyPem")]
    public string PublicKeyPem { get; set; }

    [JsonPropertyName("cachedAt")]
    public DateTimeOffset CachedAt { get; set; }
}
