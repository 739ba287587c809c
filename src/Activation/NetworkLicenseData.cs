/*
 * Request and response shapes for a JSON exchange. Each property carries an explicit
 * JsonPropertyName, so the wire names stay fixed whatever naming policy the serializer options
 * apply.
 */
using System.Text.Json.Serialization;

namespace Activation;

/// <summary>
/// Activation request naming the product, license key, email and machine. Every string defaults to
/// empty, so an unset field is written as "" rather than null.
/// </summary>
internal sealed class ActivationRequest
{
    [JsonPropertyName("ProductKey")]
    public string ProductKey { get; set; } = string.Empty;

    [JsonPropertyName("LicenseKey")]
    public string LicenseKey { get; set; } = string.Empty;

    [JsonPropertyName("Email")]
    public string Email { get; set; } = string.Empty;

    [JsonPropertyName("MachineId")]
    public string MachineId { get; set; } = string.Empty;

    [JsonPropertyName("MachineName")]
    public string MachineName { get; set; } = string.Empty;
}

internal sealed class TrialRequest
{
    [JsonPropertyName("ProductKey")]
    public string ProductKey { get; set; } = string.Empty;

    [JsonPropertyName("InstallId")]
    public string InstallId { get; set; } = string.Empty;

    [JsonPropertyName("Email")]
    public string Email { get; set; } = string.Empty;
}

/// <summary>
/// Unlike the other requests, the optional fields here are nullable and have no default. Unless the
/// serializer options ignore nulls, they are written as JSON null.
/// </summary>
internal sealed class TokenRequest
{
    [JsonPropertyName("Token")]
    public string Token { get; set; } = string.Empty;

    [JsonPropertyName("AppVersion")]
    public string? AppVersion { get; set; }

    [JsonPropertyName("MachineId")]
    public string? MachineId { get; set; }

    [JsonPropertyName("MachineName")]
    public string? MachineName { get; set; }
}

/// <summary>
/// Reads only a lower-case "status" field, unlike the PascalCase request names; any other fields in
/// a response are ignored on deserialization.
/// </summary>
internal sealed class ResponseStatus
{
    [JsonPropertyName("status")]
    public string? Status { get; set; }
}
