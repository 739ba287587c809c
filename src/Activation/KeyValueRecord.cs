namespace Activation;

/// <summary>
/// Error stays set even when no response is present; check HasValue before reading Value.
/// </summary>
internal sealed record KeyValueRecord(ActivationResponse? Value, string Error)
{
    internal bool HasValue => Value != null;
}
