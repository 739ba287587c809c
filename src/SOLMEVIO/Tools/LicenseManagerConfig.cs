namespace SOLMEVIO.Tools;

/// <summary>Configuration options for initializing the LicenseManager.</summary>

public sealed class LicenseManagerConfig

{

    /// <summary>Product name used for storage and validation context.</summary>

    public required string AppName { get; init; }



    /// <summary>Base URL of the licensing API.</summary>

    public required string ApiBaseUrl { get; init; }



    /// <summary>API key shared between the desktop app and the server.</summary>

    public required string ApiKey { get; init; }



    /// <summary>Optional custom license file path. Defaults to the executable's directory if null.</summary>

    public string? LicenseFilePath { get; init; }

}
