/*
 * Verifies signed three-part license tokens and holds one current license for the process.
 * SetLicense stores a token and product name and verifies them. IsLicenseValid re-verifies that
 * stored pair on each call, so expiry is judged against the clock at call time, and ClearLicense
 * drops it. Verification checks the header, finds the signing key by the header kid in a shared
 * key map, checks the signature, and then checks the product name and time window. One lock guards
 * all shared fields, and Verify takes it again while reading the key map.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SOLMEVIO.Tools;

/// <summary>
/// Private signing keys live on servers — only public keys may ship in products
/// (including obfuscated builds). <see cref="ConfigurePublicKeys"/> replaces and
/// <see cref="AddPublicKey"/> merges trusted anchors at runtime without recompiling the verifier.
/// </summary>
public static class LicenseVerifier
{
    /// <summary>
    /// One monitor guards every static field. Monitor locks are reentrant, so Verify taking it
    /// again inside SetLicense or IsLicenseValid does not deadlock.
    /// </summary>
    private static readonly object Sync = new();
    private static string? _currentToken;
    private static string? _expectedProduct;
    private static VerificationResult? _lastResult;
    /// <summary>
    /// Kid lookups ignore case, so "k1" and "K1" name the same key.
    /// </summary>
    private static Dictionary<string, string> _publicKeysById = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Compared byte for byte with the strong-name public key of the assembly that calls the
    /// key-configuration methods.
    /// </summary>
    private static readonly byte[] _expectedPublicKey = Convert.FromHexString("c3cee6bdcc9c66b7b3c839b00b9395c0a6361ff366c8c46c");

    /// <summary>
    /// Throws UnauthorizedAccessException unless the assembly's public key matches exactly. An
    /// unsigned assembly yields a null or empty key and so always fails.
    /// </summary>
    private static void EnsureNotPatched(System.Reflection.Assembly asm, string where)
    {
        byte[] asmPk = asm.GetName().GetPublicKey();
        if (asmPk == null || asmPk.Length == 0 || !asmPk.AsSpan().SequenceEqual(_expectedPublicKey)) throw new UnauthorizedAccessException(where + ", assembly was patched!: " + asm.GetName().Name);
    }

    /// <summary>
    /// Stores the pair even when verification fails, so a later IsLicenseValid re-checks the same
    /// token. The verifier's failure reason is passed back in the result.
    /// </summary>
    public static SetLicenseResult SetLicense(string licenseToken, string appName)
    {
        lock (Sync)
        {
            try
            {
                _currentToken = licenseToken;
                _expectedProduct = appName;
                _lastResult = VerifyLicense(licenseToken, appName);
                return new SetLicenseResult(_lastResult.IsValid, _lastResult.Error);
            }
            catch (Exception ex)
            {
                return new SetLicenseResult(false, "set-license=" + ex.Message);
            }
        }
    }

    /// <summary>Replace trusted Ed25519 anchors (PEM SPKI keyed by JWT kid). Call before SetLicense if you use several keys.</summary>
    public static void ConfigurePublicKeys(Dictionary<string, string> publicKeysByKid)
    {
        // The caller is checked before the lock is taken, so a rejected caller leaves the current
        // key map untouched.
        EnsureNotPatched(System.Reflection.Assembly.GetCallingAssembly(), "Add-Public-Keys");
        // The map is copied into a new case-insensitive dictionary, so later changes to the
        // caller's dictionary have no effect. Two kids that differ only in case make the copy
        // throw ArgumentException, which also leaves the old map in place.
        lock (Sync)
            _publicKeysById = new Dictionary<string, string>(publicKeysByKid, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>Merge additional trusted Ed25519 public keys by JWT kid.</summary>
    public static void AddPublicKey(string kid, string publicKeyPem)
    {
        EnsureNotPatched(System.Reflection.Assembly.GetCallingAssembly(), "Add-Public-Key");
        // An existing entry for the same kid, in any letter case, is overwritten rather than
        // rejected.
        lock (Sync)
            _publicKeysById[kid] = publicKeyPem;
    }

    /// <summary>Intended to be called from anywhere in the application's lifetime.</summary>
    public static bool IsLicenseValid()
    {
        lock (Sync)
        {
            // With nothing stored, either before SetLicense or after ClearLicense, the license
            // reads as invalid and no verification runs.
            if (_currentToken == null || _expectedProduct == null)
                return false;

            // Re-verifying also replaces the stored result, so LastVerificationResult reflects
            // this call.
            _lastResult = VerifyLicense(_currentToken, _expectedProduct);
            return _lastResult?.IsValid ?? false;
        }
    }

    /// <summary>Immutable copy of the most recent verification run for diagnostics.</summary>
    public static VerificationResult? LastVerificationResult
    {
        // Returns the stored record reference; its Claims payload is a mutable class shared with
        // every other reader.
        get { lock (Sync) return _lastResult; }
    }

    public static void ClearLicense()
    {
        lock (Sync)
        {
            _currentToken = null;
            _expectedProduct = null;
            _lastResult = null;
        }
    }

    /// <summary>
    /// Works on the given token only: it neither stores it nor updates the last result, though it
    /// does read the shared key map. nowOverrideUtc replaces the current UTC time in the
    /// validity-window checks.
    /// </summary>
    public static VerificationResult VerifyLicense(string token, string expectedProduct, string? currentMachineId = null, DateTimeOffset? nowOverrideUtc = null)
        => Verify(token, expectedProduct, currentMachineId, nowOverrideUtc);

    private static VerificationResult Verify(string token, string expectedProduct, string? currentMachineId = null, DateTimeOffset? nowOverrideUtc = null)
    {
        // Every failure, including exceptions from decoding, JSON parsing or key import, comes
        // back as an invalid result rather than being thrown.
        try
        {
            string[] parts = token.Split('.');
            // The token must be header, payload and signature separated by dots, so "a.b" or
            // "a.b.c.d" fails here.
            if (parts.Length != 3)
                return CreateFailure("Invalid token format");

            string jsonHeader = Encoding.UTF8.GetString(Base64UrlDecode(parts[0]));
            string jsonPayload = Encoding.UTF8.GetString(Base64UrlDecode(parts[1]));
            byte[] sigBytes = Base64UrlDecode(parts[2]);

            // Header fields match case-insensitively. The payload below is read with default
            // options and so needs the exact lower-case names.
            JsonSerializerOptions jsonOpts = new() { PropertyNameCaseInsensitive = true };
            JwtHeader header = JsonSerializer.Deserialize<JwtHeader>(jsonHeader, jsonOpts)
                               ?? throw new Exception("Missing header");

            // Typ and Alg compare ordinally, so "jwt" or "eddsa" is rejected.
            if (!string.Equals(header.Typ, "JWT", StringComparison.Ordinal) ||
                !string.Equals(header.Alg, "EdDSA", StringComparison.Ordinal))
                return CreateFailure("Unsupported or unsigned algorithm");

            if (string.IsNullOrWhiteSpace(header.Kid))
                return CreateFailure("Missing key id (kid)");

            lock (Sync)
            {
                // The kid must already have been registered through ConfigurePublicKeys or
                // AddPublicKey.
                if (!_publicKeysById.TryGetValue(header.Kid, out var publicKeyPem))
                    return CreateFailure("Unrecognized signing key id: " + header.Kid);

                using ECDsa ecdsa = ECDsa.Create();
                // A value without a PEM header is taken as base64 of the DER public key and
                // wrapped as a PUBLIC KEY block before import.
                if (!publicKeyPem.Contains("-----BEGIN "))
                    publicKeyPem = WrapPem("PUBLIC KEY", Convert.FromBase64String(publicKeyPem));

                ecdsa.ImportFromPem(publicKeyPem.AsSpan());
                // The signature covers the exact base64url text of header and payload joined by a
                // dot, not the decoded JSON, so the parts must be checked exactly as received.
                string signedPart = parts[0] + "." + parts[1];
                bool ok = ecdsa.VerifyData(
                    Encoding.ASCII.GetBytes(signedPart),
                    sigBytes,
                    HashAlgorithmName.SHA256);
                if (!ok)
                    return CreateFailure("Signature does not verify");
            }

            AppLicensePayload payload = JsonSerializer.Deserialize<AppLicensePayload>(jsonPayload, (JsonSerializerOptions?)null)
                ?? throw new Exception("Invalid payload");

            // The comparison is ordinal, so the product name must match exactly, case included.
            if (!string.Equals(payload.AppName, expectedProduct, StringComparison.Ordinal))
                return CreateFailure("Product mismatch");

            // Times are compared as whole Unix seconds.
            long now = (nowOverrideUtc ?? DateTimeOffset.UtcNow).ToUnixTimeSeconds();
            // A missing nbfUtc skips this check. With nbfUtc 500, now 499 fails and 500 passes.
            if (payload.NotBeforeUtc is not null && now < payload.NotBeforeUtc)
                return CreateFailure("License is not valid yet");

            // Expiry is inclusive: with expUtc 1000, now 1000 passes and 1001 fails. A payload
            // without expUtc deserializes to 0 and so fails for any time after the epoch.
            if (now > payload.ExpiryUtc)
                return CreateFailure("License expired");

            return new VerificationResult(true, null, payload);
        }
        catch (Exception ex)
        {
            return CreateFailure("Verification failed: " + ex.Message);
        }
    }

    internal static VerificationResult CreateFailure(string reason) => new(false, reason, null);

    /// <summary>License tokens use URL-safe base64 ("-" / "_"
    /// in place of "+" / "/") with the "=" padding stripped; .NET's
    /// FromBase64String accepts neither, so we normalize before decoding.</summary>
    private static byte[] Base64UrlDecode(string s)
    {
        // Example: "YQ" has length 2, so "==" is added to give "YQ==", which decodes to one byte.
        // A remainder of 1 is never valid base64; it is left as is and makes FromBase64String
        // throw, which Verify turns into a failure result.
        string t = s.Replace('-', '+').Replace('_', '/');
        switch (t.Length % 4)
        {
            case 2: t += "=="; break;
            case 3: t += "="; break;
        }
        return Convert.FromBase64String(t);
    }

    /// <summary>
    /// Wraps DER bytes in BEGIN and END markers with the given label. InsertLineBreaks splits the
    /// base64 body every 76 characters.
    /// </summary>
    private static string WrapPem(string header, byte[] body)
        => "-----BEGIN " + header + "-----" + Convert.ToBase64String(body, Base64FormattingOptions.InsertLineBreaks) +
           "-----END " + header + "-----";

    /// <summary>
    /// Verify sets Claims only on success and Error only on failure.
    /// </summary>
    public sealed record VerificationResult(bool IsValid, string? Error, AppLicensePayload? Claims);
    public sealed record SetLicenseResult(bool IsValid, string Error);

    /// <summary>
    /// Kid has no default, so a header without it fails the kid check in Verify.
    /// </summary>
    internal sealed class JwtHeader
    {
        [JsonPropertyName("typ")]       // JWT
        public string Typ { get; set; } = "JWT";
        [JsonPropertyName("alg")]       // Algorithm
        public string Alg { get; set; } = "EdDSA";
        [JsonPropertyName("kid")]       // Key ID
        public string? Kid { get; set; }
    }

    /// <summary>
    /// Times are Unix seconds. JsonPropertyOrder affects only the order in which fields are written
    /// when serializing.
    /// </summary>
    public sealed class AppLicensePayload
    {
        [JsonPropertyOrder(0)]
        [JsonPropertyName("appName")]
        public string? AppName { get; set; }
        [JsonPropertyOrder(1)]
        [JsonPropertyName("customer")]
        public string? Customer { get; set; }
        [JsonPropertyOrder(2)]
        [JsonPropertyName("customerEmail")]
        public string? CustomerEmail { get; set; }
        [JsonPropertyOrder(2)]
        [JsonPropertyName("companyName")]
        public string? CompanyName { get; set; }
        [JsonPropertyOrder(3)]
        [JsonPropertyName("licenseId")]
        public string? LicenseId { get; set; }
        [JsonPropertyOrder(4)]
        [JsonPropertyName("issuedUtc")]
        public long IssuedAtUtc { get; set; }
        [JsonPropertyOrder(5)]
        [JsonPropertyName("nbfUtc")]
        public long? NotBeforeUtc { get; set; }
        [JsonPropertyOrder(6)]
        [JsonPropertyName("expUtc")]
        public long ExpiryUtc { get; set; }
        /// <summary>
        /// Holds named string values, and stays null when the token has no features field.
        /// </summary>
        [JsonPropertyOrder(7)]
        [JsonPropertyName("features")]
        public Dictionary<string, string>? Features { get; set; }
        [JsonPropertyOrder(8)]
        [JsonPropertyName("version")]
        public string? Version { get; set; }
    }

    /// <summary>
    /// Reads a JSON array of strings, keeping string elements and skipping every other element.
    /// Null or any non-array value yields null.
    /// </summary>
    private sealed class StringArrayConverter : JsonConverter<string[]>
    {
        public override string[]? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
                return null;

            if (reader.TokenType == JsonTokenType.StartArray)
            {
                var list = new List<string>();
                // The loop returns at the matching EndArray. If the reader runs out of data first,
                // control falls through to the final skip and null is returned.
                while (reader.Read())
                {
                    if (reader.TokenType == JsonTokenType.EndArray)
                        return list.ToArray();
                    if (reader.TokenType == JsonTokenType.String)
                    {
                        string? s = reader.GetString();
                        if (s is not null) list.Add(s);
                    }
                    else
                        reader.TrySkip();
                }
            }

            reader.TrySkip();
            return null;
        }

        /// <summary>
        /// Writes null for a null array and otherwise each element as a JSON string, mirroring
        /// Read.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, string[]? value, JsonSerializerOptions options)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            foreach (var s in value)
                writer.WriteStringValue(s);
            writer.WriteEndArray();
        }
    }
}
