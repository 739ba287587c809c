namespace SOLMEVIO.Tools;

/// <param name="Success">Whether the activation or trial start succeeded.</param>

/// <param name="Status">The resulting license status.</param>

/// <param name="Error">Human-readable error if activation failed.</param>

/// <param name="TrialDaysRemaining">Days remaining on a trial, null if not a trial.</param>

public sealed record LicenseActivationResult(bool Success, LicenseStatus Status, string? Error, int? TrialDaysRemaining);
