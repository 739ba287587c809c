/*
 * Holds process-wide license state in static fields and moves it between NotLicensed, TrialActive,
 * FullLicense and TrialExpired. InitializeAsync must run first: it builds the API client, resolves
 * the license file path and checks any cached license on disk; the other public methods throw
 * through EnsureInitialized otherwise. Activation, trial start and file import share one pattern:
 * register the public key, verify the token against the app name, save a CachedLicense, then
 * update claims, status and remaining trial days. RevalidateAsync asks the server about the cached
 * token and deletes the file for any answer other than null or one fixed string-table value.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using Activation;
using Resources;

namespace SOLMEVIO.Tools;

public static class LicenseManager
{
    /// <summary>
    /// Set by InitializeAsync and null until then, which EnsureInitialized checks.
    /// </summary>
    private static LicenseManagerConfig? _config;

    private static LicenseClient? _apiClient;

    /// <summary>
    /// Resolved once in InitializeAsync and empty until then; every later load, save and delete
    /// uses it.
    /// </summary>
    private static string _licenseFilePath = string.Empty;



    /// <summary>
    /// Every path that changes the license writes this field; Status, IsLicensed and IsTrialActive
    /// only read it.
    /// </summary>
    private static LicenseStatus _currentStatus = LicenseStatus.NotLicensed;

    /// <summary>
    /// Whole days left in a trial, rounded up; the import path, full-license activation and
    /// revalidation all reset it to null.
    /// </summary>
    private static int? _trialDaysRemaining;

    private static LicenseVerifier.AppLicensePayload? _claims;



    public static LicenseStatus Status => _currentStatus;

    /// <summary>
    /// A trial status does not count as licensed here, so callers check IsTrialActive separately.
    /// </summary>
    public static bool IsLicensed => _currentStatus == LicenseStatus.FullLicense;

    public static bool IsTrialActive => _currentStatus == LicenseStatus.TrialActive;

    public static int? TrialDaysRemaining => _trialDaysRemaining;



    /// <summary>
    /// Returns null when no verified claims are held or the key is absent, as before initialization
    /// or after revalidation clears the claims.
    /// </summary>
    public static string? GetFeature(string key) => _claims?.Features?.GetValueOrDefault(key);



    // --- Core Methods ---



    public static Task<LicenseStatus> InitializeAsync(LicenseManagerConfig config)

    {

        // Kept because later calls read AppName from it.
        _config = config;

        _apiClient = new LicenseClient(config.ApiBaseUrl, config.AppName, config.ApiKey);



        // A null LicenseFilePath falls back to a file beside the executable, so AppName "Foo"
        // gives "Foo.license.json".
        _licenseFilePath = config.LicenseFilePath ?? GetDefaultLicensePath(config.AppName);

        var licenseRecord = LicenseFile.Load(_licenseFilePath);



        if (licenseRecord == null)

        {

            _currentStatus = LicenseStatus.NotLicensed;

        }

        else

        {

            // A null record above means no cached license and leaves NotLicensed; otherwise the
            // cached token decides the status.
            _currentStatus = ValidateLocalCopy(licenseRecord, config.AppName);

        }



        // The work is synchronous; the Task only wraps the status already computed.
        return Task.FromResult(_currentStatus);

    }



    public static async Task<LicenseActivationResult> ActivateAsync(string licenseKey, string? email)

    {

        EnsureInitialized();



        // A response without a value becomes an error result, using a default message when no
        // error text is given.
        var response = await _apiClient!.Activate(licenseKey, email);



        if (!response.HasValue)

        {

            return CreateErrorResult(response.Error ?? "Activation failed.");

        }



        // No install id is passed, so CreateSuccessResult generates a fresh GUID for the saved
        // record.
        return CreateSuccessResult(response.Value, installId: null);

    }



    public static Task<LicenseActivationResult> StartOrCheckTrialAsync()

    {

        return StartOrCheckTrialAsync(null);

    }



    public static async Task<LicenseActivationResult> StartOrCheckTrialAsync(string? email)

    {

        EnsureInitialized();



        // Reusing the cached install id keeps one identity across repeated trial checks; a new
        // "D"-format GUID is made only when the file or its id is missing.
        var installId = LicenseFile.Load(_licenseFilePath)?.InstallId ?? Guid.NewGuid().ToString("D");



        var response = await _apiClient!.StartTrial(installId, email);



        if (!response.HasValue)

        {

            return CreateErrorResult(response.Error ?? "Failed to start trial.");

        }



        return CreateSuccessResult(response.Value, installId);

    }



    public static Task<LicenseActivationResult> ImportLicenseFileAsync(string filePath)

    {

        EnsureInitialized();



        CachedLicense? record;



        // Any read or parse exception maps to the same format error, so a missing file and
        // malformed JSON look alike to the caller.
        try

        {

            var json = File.ReadAllText(filePath);

            record = JsonSerializer.Deserialize<CachedLicense>(json);

        }

        catch

        {

            return Task.FromResult(CreateErrorResult("Invalid license file format."));

        }



        // Token, KeyId and PublicKeyPem are all needed for verification, so a record lacking any
        // of them is rejected before the verifier is touched.
        if (record == null || string.IsNullOrWhiteSpace(record.Token) || string.IsNullOrWhiteSpace(record.KeyId) || string.IsNullOrWhiteSpace(record.PublicKeyPem))

        {

            return Task.FromResult(CreateErrorResult("Invalid license file format."));

        }



        // The comparison ignores case, so "App" matches "app"; the record's name is then
        // overwritten with the configured casing before saving.
        if (!string.Equals(record.AppName, _config!.AppName, StringComparison.OrdinalIgnoreCase))

        {

            return Task.FromResult(CreateErrorResult($"This license is registered for '{record.AppName}', not '{_config.AppName}'."));

        }



        // The key from the file is registered first so VerifyLicense can check the token with it.
        LicenseVerifier.AddPublicKey(record.KeyId, record.PublicKeyPem);

        var verificationResult = LicenseVerifier.VerifyLicense(record.Token, _config.AppName);



        if (!verificationResult.IsValid)

        {

            return Task.FromResult(CreateErrorResult(verificationResult.Error ?? "License verification failed."));

        }



        record.AppName = _config.AppName;

        if (string.IsNullOrWhiteSpace(record.InstallId))

        {

            record.InstallId = Guid.NewGuid().ToString("D");

        }

        // CachedAt marks when this copy was stored, not when the license was issued.
        record.CachedAt = DateTimeOffset.UtcNow;

        LicenseFile.Save(_licenseFilePath, record);



        _claims = verificationResult.Claims;

        // Any LicenseType other than exactly "trial", including null, counts as a full license.
        _currentStatus = record.LicenseType == "trial" ? LicenseStatus.TrialActive : LicenseStatus.FullLicense;



        _trialDaysRemaining = null;

        if (_currentStatus == LicenseStatus.TrialActive && verificationResult.Claims != null)

        {

            var expiry = DateTimeOffset.FromUnixTimeSeconds(verificationResult.Claims.ExpiryUtc);

            // Days are rounded up from the token's expiry claim: 1.2 days left gives 2, and an
            // expiry half a day ago gives 0.
            _trialDaysRemaining = (int)Math.Ceiling((expiry - DateTimeOffset.UtcNow).TotalDays);

        }



        return Task.FromResult(new LicenseActivationResult(true, _currentStatus, null, _trialDaysRemaining));

    }



    public static async Task<LicenseStatus> RevalidateAsync()

    {

        EnsureInitialized();



        var licenseRecord = LicenseFile.Load(_licenseFilePath);



        if (licenseRecord == null || string.IsNullOrWhiteSpace(licenseRecord.Token))

        {

            // With no cached token there is nothing to ask the server about, so the in-memory
            // status stays as it is.
            return _currentStatus;

        }



        var response = await _apiClient!.GetTokenStatus(licenseRecord.Token);



        // A null answer or one equal to the string-table entry keeps both the current status and
        // the file; any other answer revokes the local license.
        if (response == null || response == StringTable.StringResource121())

        {

            return _currentStatus;

        }



        LicenseFile.Delete(_licenseFilePath);

        _claims = null;

        _trialDaysRemaining = null;



        // Only an "expired" answer for a trial record yields TrialExpired; every other answer
        // gives NotLicensed.
        _currentStatus = (response == "expired" && licenseRecord.LicenseType == "trial") ? LicenseStatus.TrialExpired : LicenseStatus.NotLicensed;



        return _currentStatus;

    }



    // --- Helpers ---



    private static LicenseActivationResult CreateSuccessResult(

        ActivationResponse response,

        string? installId)

    {
        // 1. Verify cryptographically BEFORE persisting
        LicenseVerifier.AddPublicKey(response.KeyId, response.PublicKeyPem);
        // Reads _config, so initialization must have happened; every caller runs EnsureInitialized
        // first.
        var verificationResult = LicenseVerifier.VerifyLicense(response.Token, _config!.AppName);

        // 2. If verification fails, do not store the token
        if (!verificationResult.IsValid)
        {
            return CreateErrorResult(verificationResult.Error ?? "License verification failed.");
        }
        // 3. Create license record and save to disk
        var licenseRecord = new CachedLicense

        {

            AppName = _config!.AppName,

            InstallId = installId ?? Guid.NewGuid().ToString("D"),

            LicenseType = response.LicenseType,

            Token = response.Token,

            KeyId = response.KeyId,

            PublicKeyPem = response.PublicKeyPem,

            CachedAt = DateTimeOffset.UtcNow

        };



        LicenseFile.Save(_licenseFilePath, licenseRecord);



        // 4. Update state and return result

        _claims = verificationResult.Claims;

        // Uses the same "trial" test as import and local validation, so all three paths agree on
        // status.
        _currentStatus = response.LicenseType == "trial"

            ? LicenseStatus.TrialActive

            : LicenseStatus.FullLicense;



        // Unlike the import path, the day count comes from the server's DaysRemaining rather than
        // the token's expiry claim.
        _trialDaysRemaining = _currentStatus == LicenseStatus.TrialActive

            ? response.DaysRemaining

            : null;



        return new LicenseActivationResult(true, _currentStatus, null, _trialDaysRemaining);

    }



    /// <summary>
    /// Called only from InitializeAsync; it sets the status fields itself and returns the same
    /// status, which InitializeAsync assigns again.
    /// </summary>
    private static LicenseStatus ValidateLocalCopy(CachedLicense record, string appName)

    {

        LicenseVerifier.AddPublicKey(record.KeyId, record.PublicKeyPem);

        var result = LicenseVerifier.VerifyLicense(record.Token, appName);



        if (result.IsValid)

        {

            _claims = result.Claims;

            _currentStatus = record.LicenseType == "trial"

                ? LicenseStatus.TrialActive

                : LicenseStatus.FullLicense;



            if (_currentStatus == LicenseStatus.TrialActive && result.Claims != null)

            {

                var expiry = DateTimeOffset.FromUnixTimeSeconds(result.Claims.ExpiryUtc);

                _trialDaysRemaining = (int)Math.Ceiling((expiry - DateTimeOffset.UtcNow).TotalDays);

            }



            return _currentStatus;

        }



        // The error text must match exactly; an expired full license or any other failure falls
        // through to NotLicensed.
        if (result.Error == "License expired" && record.LicenseType == "trial")

        {

            _currentStatus = LicenseStatus.TrialExpired;

            return _currentStatus;

        }



        _currentStatus = LicenseStatus.NotLicensed;

        return _currentStatus;

    }



    private static void EnsureInitialized()

    {

        if (_config == null || _apiClient == null)

        {

            throw new InvalidOperationException("LicenseManager not initialized. Call InitializeAsync() first.");

        }

    }



    private static LicenseActivationResult CreateErrorResult(string error)

    {

        // Error results always report NotLicensed and leave the status held in memory unchanged.
        return new LicenseActivationResult(false, LicenseStatus.NotLicensed, error, null);

    }



    private static string GetDefaultLicensePath(string appName)

    {

        // When ProcessPath yields no directory, the application base directory is used instead.
        var baseDir = Path.GetDirectoryName(Environment.ProcessPath);



        if (baseDir == null)

        {

            baseDir = AppContext.BaseDirectory;

        }



        return Path.Combine(baseDir, appName + ".license.json");

    }

}
