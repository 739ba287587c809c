namespace SOLMEVIO.Tools;

/// <summary>
/// This release's app-license fields, as shown in a license details view:
/// the licensed company and key (<see cref="LicensedTo"/> / <see cref="Customer"/> /
/// <see cref="Type"/>), the validity window (<see cref="Issued"/> / <see cref="Expires"/>),
/// the activated device (<see cref="Computer"/>), and the running release
/// (<see cref="AppVersion"/>) plus the license <see cref="Status"/>.
/// </summary>
public sealed record AppLicenseDetails(
    string? Application,
    string? LicensedTo,
    string? Customer,
    string? Type,
    DateTimeOffset? Issued,
    DateTimeOffset? Expires,
    string? Computer,
    string? AppVersion,
    string? Status);
