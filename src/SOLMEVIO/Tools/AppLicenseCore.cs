using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Resources;

namespace SOLMEVIO.Tools;

/// <summary>
/// Licensing coordinator for an app. It wraps the shared LicenseManager, exposes the
/// license state and status texts, and runs activation, license file import, trial
/// start and throttled revalidation. It shows no UI of its own.
/// </summary>
public sealed class AppLicenseCore
{
    private readonly object _gate = new();
    private bool _pinRejected;
    private int _checkCount;
    private string _currentApiBaseUrl;
    /// <summary>The product key the license manager currently runs under.</summary>
    private string _currentProductKey;
    /// <summary>Product key forced while an activation, import or trial start runs.</summary>
    private volatile string _productKeyOverride;
    private readonly AppLicenseOptions _options;
    private DateTime _lastRevalidation = DateTime.MinValue;

    /// <param name="options">App identity and policy. <see cref="AppLicenseOptions.ProductKey"/>
    /// must be set.</param>
    public AppLicenseCore(AppLicenseOptions options)
    {
        ArgumentNullException.ThrowIfNull(options);
        if (string.IsNullOrWhiteSpace(options.ProductKey))
            throw new ArgumentException(StringTable.StringResource1(), nameof(options));
        _options = options;
        _currentApiBaseUrl = options.PrimaryApiUrl;
        _currentProductKey = options.ProductKey;
    }

    public AppLicenseOptions Options => _options;

    /// <summary>
    /// Raised after a successful activation, license file import or trial start.
    /// </summary>
    public event EventHandler LicenseChanged;

    /// <summary>Full path to the app's license JSON file (via <see cref="AppLicenseOptions.LicenseFilePath"/>).</summary>
    public string LicenseFilePath => Options.LicenseFilePath();

    /// <summary>Display name used in status text (falls back to options.ProductKey when unset).</summary>
    public string DisplayName => string.IsNullOrWhiteSpace(Options.DisplayName) ? Options.ProductKey : Options.DisplayName;

    /// <summary>The product key the license manager currently runs under.</summary>
    public string CurrentProductKey => _currentProductKey;

    /// <summary>True when the license manager reports a full license or an active trial
    /// and no pin rejection or check is in progress. Thread-safe.</summary>
    public bool IsAllowedToRun { get { lock (_gate) return !_PinRejected && (LicenseManager.IsLicensed || LicenseManager.IsTrialActive); } }

    /// <summary>True when the license manager reports a full license and no pin rejection
    /// or check is in progress. Thread-safe.</summary>
    public bool IsLicensed { get { lock (_gate) return !_PinRejected && LicenseManager.IsLicensed; } }

    /// <summary>True when the license manager reports an active trial and no full license.
    /// Thread-safe.</summary>
    public bool IsTrialActive { get { lock (_gate) return !_PinRejected && !LicenseManager.IsLicensed && LicenseManager.IsTrialActive; } }

    /// <summary>The license manager's status, or <see cref="LicenseStatus.NotLicensed"/>
    /// while a pin rejection or check is in progress. Thread-safe.</summary>
    public LicenseStatus Status { get { lock (_gate) return _PinRejected ? LicenseStatus.NotLicensed : LicenseManager.Status; } }

    /// <summary>Three-way tier: licensed, trial active or not licensed. Thread-safe.</summary>
    public AppLicenseTier Tier { get { lock (_gate) return _PinRejected ? AppLicenseTier.None : LicenseManager.IsLicensed ? AppLicenseTier.Licensed : LicenseManager.IsTrialActive ? AppLicenseTier.Trial : AppLicenseTier.None; } }

    /// <summary>True when the last gate evaluation rejected the license file against
    /// <see cref="AppLicenseOptions.PinnedKeys"/>. Thread-safe.</summary>
    public bool IsPinRejected { get { lock (_gate) return _pinRejected; } }

    /// <summary>True while a license operation is in flight. Thread-safe.</summary>
    public bool IsChecking => Volatile.Read(ref _checkCount) > 0;

    /// <summary>Days until a trial expires, or null when not in a trial. Capped at
    /// <see cref="AppLicenseOptions.TrialDays"/> when that is set.</summary>
    public int? TrialDaysRemaining
    {
        get
        {
            // Null whenever IsTrialActive is false, which includes the in-flight and pin-rejected
            // states.
            if (!IsTrialActive || LicenseManager.TrialDaysRemaining is not { } raw) return null;
            // The server's count is capped at TrialDays when that is positive. For example, a raw
            // value of 40 with TrialDays 30 gives 30.
            return Options.TrialDays > 0 ? Math.Min(raw, Options.TrialDays) : raw;
        }
    }

    /// <summary>True when the app offers a trial (<see cref="AppLicenseOptions.TrialOffered"/>)
    /// and the status is <see cref="LicenseStatus.NotLicensed"/>.</summary>
    public bool CanStartTrial => Options.TrialOffered && Status == LicenseStatus.NotLicensed;

    /// <summary>Friendly name for a product key — <see cref="AppLicenseOptions.ProductDisplayNames"/> first, then this app's <see cref="DisplayName"/> (when it's the app's product key), else the key itself.</summary>
    public string DisplayNameOf(string productKey)
    {
        // An entry that is blank in ProductDisplayNames is skipped rather than shown.
        if (Options.ProductDisplayNames.TryGetValue(productKey, out string name) && !string.IsNullOrWhiteSpace(name)) return name;
        if (string.Equals(productKey, Options.ProductKey, StringComparison.OrdinalIgnoreCase)) return DisplayName;
        return productKey;
    }

    /// <summary>Initializes the license manager for the current product and re-evaluates
    /// the pin gate. Never throws.</summary>
    public void Initialize()
    {
        lock (_gate) { _EnsureLicenseManagerInitialized(); _pinRejected = _EvaluatePin(false); }
    }

    private void _EnsureLicenseManagerInitialized()
    {
        // Exceptions from the hook are swallowed so initialization still runs.
        try { Options.BeforeInitialize?.Invoke(); } catch { }
        try
        {
            string licensePath = LicenseFilePath;
            try { string dir = Path.GetDirectoryName(licensePath); if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir); } catch { }
            // A product key forced by an in-flight operation takes priority over the key stored in
            // the license file. Without it, an activation under an additional key would
            // re-initialize under the wrong product.
            _currentProductKey = _productKeyOverride ?? _ProductKeyForLicenseFile(licensePath);
            // This blocks synchronously on the async initialization while _gate is held. Any
            // failure is swallowed, so the manager keeps whatever state it had before.
            LicenseManager.InitializeAsync(_BuildManagerConfig()).GetAwaiter().GetResult();
        }
        catch { }
    }

    private bool _MatchesOurProduct(string expectedKey) =>
        string.Equals(expectedKey, Options.ProductKey, StringComparison.OrdinalIgnoreCase)
        || Options.AdditionalProductKeys.Any(k => string.Equals(k, expectedKey, StringComparison.OrdinalIgnoreCase));

    /// <summary>The <see cref="AppLicenseOptions.AdditionalProductKeys"/> entry that matches the
    /// product key stored in the license file, else the app's <see cref="AppLicenseOptions.ProductKey"/>.</summary>
    private string _ProductKeyForLicenseFile(string licensePath)
    {
        // With no additional keys, the license file is not read at all.
        if (Options.AdditionalProductKeys.Count == 0) return Options.ProductKey;
        try
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(licensePath));
            string storedKey = doc.RootElement.TryGetProperty(StringTable.StringResource2(), out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() ?? StringTable.StringResource3() : StringTable.StringResource3();
            // Only a stored key that is one of the additional keys is returned. Anything else,
            // including the main key, falls back to ProductKey.
            return Options.AdditionalProductKeys.FirstOrDefault(k => string.Equals(k, storedKey, StringComparison.OrdinalIgnoreCase)) ?? Options.ProductKey;
        }
        catch { return Options.ProductKey; }
    }

    /// <summary>True when callers must treat this device as unable to run
    /// (a pin rejection is active, or a check is in flight).</summary>
    private bool _PinRejected => _pinRejected || Volatile.Read(ref _checkCount) > 0;

    /// <summary>Recomputes the pin gate from the license file on disk: the file is rejected
    /// unless it names a pinned key whose value matches the file's description (whitespace
    /// ignored). With no pins, <see cref="AppLicenseOptions.RequirePinnedKeys"/> decides.</summary>
    private bool _EvaluatePin(bool tierIsLicensed)
    {
        // With no license and a default manager status there is nothing to gate, so the device is
        // not rejected. Callers that pass true always run the full check.
        if (!tierIsLicensed && LicenseManager.Status == default) return false;
        var pins = Options.PinnedKeys;
        // With no pins configured the outcome depends only on RequirePinnedKeys, and the license
        // file is not read.
        if (pins.Count == 0) return Options.RequirePinnedKeys;
        try
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(LicenseFilePath));
            string pinnedKeyName = doc.RootElement.GetProperty(StringTable.StringResource4()).GetString() ?? StringTable.StringResource3();
            string description = doc.RootElement.GetProperty(StringTable.StringResource5()).GetString() ?? StringTable.StringResource3();
            var pin = pins.FirstOrDefault(p => string.Equals(p.Key, pinnedKeyName, StringComparison.OrdinalIgnoreCase));
            // The file is rejected when no pin has its key name, or when that pin's value differs
            // from the description apart from whitespace. A missing property or unreadable JSON is
            // also rejected, through the catch below.
            return pin.Key == null || !_DescriptionMatches(pin.Value, description);
        }
        catch { return true; }
    }

    /// <summary>Re-initializes the license manager and evaluates the pin gate in one step
    /// under <c>_gate</c>. Returns (pinRejected, allowedToRun).</summary>
    private (bool pinRejected, bool allowedToRun) _RevalidateAndEvaluateGate()
    {
        lock (_gate)
        {
            _EnsureLicenseManagerInitialized();
            // This passes true so the early no-license shortcut never hides a rejection right
            // after an operation has changed the license file.
            bool rejected = _EvaluatePin(true);
            _pinRejected = rejected;
            return (rejected, !rejected && (LicenseManager.IsLicensed || LicenseManager.IsTrialActive));
        }
    }

    private static bool _DescriptionMatches(string expected, string actual) => _StripWhitespace(expected) == _StripWhitespace(actual);

    private static string _StripWhitespace(string value) => new string(value.Where(c => !char.IsWhiteSpace(c)).ToArray());

    /// <summary>
    /// This is deliberately not under _gate, so a check can begin while another thread holds the
    /// lock. Every call must be paired with _EndCheck in a finally block, or the app stays blocked.
    /// </summary>
    private void _BeginCheck() => Interlocked.Increment(ref _checkCount);

    private void _EndCheck()
    {
        // The decrement runs under _gate so that a getter holding the lock never sees the
        // in-flight count drop halfway through reading the manager's state.
        lock (_gate) { Interlocked.Decrement(ref _checkCount); }
    }

    /// <summary>Revalidates with the server when a license or trial is active and
    /// <see cref="AppLicenseOptions.RevalidateInterval"/> has passed. Failures keep the
    /// last status. Returns false when the check was skipped.</summary>
    public async Task<bool> RevalidateIfDueAsync()
    {
        // Unlicensed apps are never revalidated, and the throttle stamp is left untouched.
        if (!LicenseManager.IsLicensed && !LicenseManager.IsTrialActive) return false;
        if (!_RevalidateThrottleDue()) return false;
        // The attempt is recorded before the call, so a failed or timed-out revalidation still
        // waits out the full interval before retrying.
        _RecordRevalidation();
        try
        {
            Task<LicenseStatus> t = LicenseManager.RevalidateAsync();
            TimeSpan? timeout = Options.RevalidateTimeout;
            // When the timeout elapses, WaitAsync throws and the catch below swallows it. The
            // revalidation task itself is not cancelled and may still finish later.
            if (timeout is { } d) await t.WaitAsync(d);
            else await t;
        }
        catch { }
        // This re-reads the manager and the pin gate whatever the outcome, so a revalidation that
        // changed the file is reflected immediately.
        Initialize();
        return true;
    }

    private string _ThrottleStampPath => Path.Combine(Path.GetDirectoryName(LicenseFilePath) ?? StringTable.StringResource3(), StringTable.StringResource6());

    /// <summary>True when the revalidation interval has passed, judged by the in-memory
    /// stamp or, with <see cref="AppLicenseOptions.PersistRevalidationStamp"/>, the stamp file.</summary>
    private bool _RevalidateThrottleDue()
    {
        DateTime now = DateTime.UtcNow;
        // A stamp later than now means the clock moved backwards. That counts as due, so
        // revalidation cannot be put off indefinitely.
        if (!Options.PersistRevalidationStamp) return _lastRevalidation > now || now - _lastRevalidation >= Options.RevalidateInterval;
        try
        {
            string stampPath = _ThrottleStampPath;
            if (File.Exists(stampPath)
                && long.TryParse(File.ReadAllText(stampPath).Trim(), out long ticks))
            {
                DateTime last = new(ticks, DateTimeKind.Utc);
                // A stored stamp in the future is ignored for the same reason. A missing,
                // unreadable or unparsable stamp also lets the check run.
                if (last <= now && now - last < Options.RevalidateInterval) return false;
            }
        }
        catch { }
        return true;
    }

    private void _RecordRevalidation()
    {
        _lastRevalidation = DateTime.UtcNow;
        if (!Options.PersistRevalidationStamp) return;
        try { File.WriteAllText(_ThrottleStampPath, _lastRevalidation.Ticks.ToString()); } catch { }
    }

    /// <summary>
    /// Activates <paramref name="licenseKey"/> for <paramref name="email"/> under the app's
    /// product key, then under each <see cref="AppLicenseOptions.AdditionalProductKeys"/> entry
    /// until one succeeds. <paramref name="progress"/> receives short status lines for UI binding.
    /// </summary>
    public async Task<(bool ok, string message)> ActivateAsync(string licenseKey, string email, Action<string> progress = null)
    {
        string key = (licenseKey ?? StringTable.StringResource3()).Trim();
        string mail = (email ?? StringTable.StringResource3()).Trim();
        if (key.Length == 0 || mail.Length == 0) return (false, StringTable.StringResource108());
        var result = await _ActivateViaServerAsync(Options.ProductKey, key, mail, progress);
        if (result.ok) return _Finish(result);
        // After a transport failure, or an error matching this message, the additional product
        // keys are not tried and the first result is returned as is.
        if (_IsTransportError(result.message) || result.message.Contains(StringTable.StringResource109(), StringComparison.OrdinalIgnoreCase)) return result;
        foreach (string alt in Options.AdditionalProductKeys)
        {
            var retry = await _ActivateViaServerAsync(alt, key, mail, progress);
            if (retry.ok) return _Finish(retry);
            // An offboarding error from the main key is replaced by the first alternate failure
            // that is not an offboarding error. Otherwise the main key's error is kept.
            if (_IsOffboardingError(result.message) && !_IsOffboardingError(retry.message)) result = retry; // keep the most informative failure
        }
        return result;
    }

    private static bool _IsOffboardingError(string error) => error.Contains(StringTable.StringResource7(), StringComparison.OrdinalIgnoreCase) || error.Contains(StringTable.StringResource8(), StringComparison.OrdinalIgnoreCase);

    /// <summary>Runs one activation under <paramref name="candidateKey"/> (when the app has
    /// additional product keys) and restores the license manager's state afterwards.</summary>
    private async Task<(bool ok, string message)> _ActivateViaServerAsync(string candidateKey, string licenseKey, string email, Action<string> progress)
    {
        // The override is only needed when alternates exist. With a single key, initialization
        // already resolves to ProductKey.
        _productKeyOverride = Options.AdditionalProductKeys.Count == 0 ? null : candidateKey;
        try
        {
            return await _RunLicenseOperationAsync(() => LicenseManager.ActivateAsync(licenseKey, email), progress);
        }
        finally
        {
            _productKeyOverride = null;
            // Clearing the override and re-initializing after every attempt means a failed
            // alternate never leaves the manager running under that alternate's key.
            Initialize();
        }
    }

    /// <summary>Runs a license operation: retries once on the fallback API URL after a
    /// transport failure, retries clock errors up to <see cref="AppLicenseOptions.ClockRetries"/>
    /// times, then evaluates the pin gate and the resulting license state.</summary>
    private async Task<(bool ok, string message)> _RunLicenseOperationAsync(Func<Task<LicenseActivationResult>> apply, Action<string> progress)
    {
        _BeginCheck();
        try
        {
            Initialize();
            LicenseActivationResult result = await apply();
            // The fallback URL is tried at most once per operation. This happens only on a
            // transport failure, when no URL override is active, when a fallback is configured,
            // and while the primary URL is still in use.
            if (!result.Success && _IsTransportError(result.Error) && _ApiUrlOverride() == null && !string.IsNullOrWhiteSpace(Options.FallbackApiUrl) && _currentApiBaseUrl == Options.PrimaryApiUrl)
            {
                _currentApiBaseUrl = Options.FallbackApiUrl;
                Initialize();
                result = await apply();
                // If the fallback also fails with a transport error, the primary URL is restored.
                // On any other outcome the fallback stays in use for later operations.
                if (!result.Success && _IsTransportError(result.Error)) _currentApiBaseUrl = Options.PrimaryApiUrl;
            }
            // Only clock errors are retried, ClockRetries times at most, with ClockRetryDelay
            // between attempts. With ClockRetries at zero there is no retry.
            for (int attempt = 0; !result.Success && _IsClockError(result.Error) && attempt < Options.ClockRetries; attempt++)
            {
                progress?.Invoke(StringTable.StringResource116());
                await Task.Delay(Options.ClockRetryDelay);
                result = await apply();
            }
            if (!result.Success && _IsClockError(result.Error)) return (false, StringTable.StringResource117());
            if (!result.Success) return (false, CleanError(result.Error));
            // A successful server call is not enough on its own: the new license file must also
            // pass the pin gate and leave the app allowed to run.
            var (pinRejected, allowedToRun) = _RevalidateAndEvaluateGate();
            if (pinRejected) return (false, StringTable.StringResource118());
            // The call succeeded but the resulting state does not allow running, so the message
            // points the user at the license folder.
            if (!allowedToRun) return (false, StringTable.StringResource119() + Path.GetDirectoryName(LicenseFilePath) + StringTable.StringResource120());
            return (true, StringTable.StringResource3());
        }
        catch (Exception ex) { return (false, ex.Message); }
        finally
        {
            _EndCheck();
        }
    }

    /// <summary>Imports a license file through the license manager under the matching
    /// product key. When the pin gate rejects the result, the previous license file is
    /// restored.</summary>
    public async Task<(bool ok, string message)> ImportLicenseFileAsync(string path)
    {
        string licensePath = LicenseFilePath;
        string original = null;
        // A snapshot of the current license file is taken so a pin-rejected import can be undone.
        // If reading fails, the snapshot is null and the file is deleted on rollback.
        try { if (File.Exists(licensePath)) original = File.ReadAllText(licensePath); } catch { }
        string desired = _ReadTokenFromLicenseFile(path);
        string fileProductKey = _ReadProductKeyFromLicenseFile(path);
        // The imported file's product key is used only when it is this app's key or one of its
        // additional keys. Otherwise ProductKey is used.
        string ourKey = fileProductKey != null && _MatchesOurProduct(fileProductKey) ? fileProductKey : Options.ProductKey;
        _BeginCheck();
        _productKeyOverride = Options.AdditionalProductKeys.Count == 0 ? null : ourKey;
        try
        {
            Initialize();
            var result = await LicenseManager.ImportLicenseFileAsync(path);
            if (!result.Success) return (false, CleanError(result.Error));
            if (_RevalidateAndEvaluateGate().pinRejected)
            {
                // This restores the previous file, or deletes the imported one when there was
                // none, so a rejected import does not persist.
                try { if (original != null) File.WriteAllText(licensePath, original); else File.Delete(licensePath); } catch { }
                Initialize();
                return (false, StringTable.StringResource110());
            }
            // When the source file had a token but the stored file now holds a different one, the
            // manager did not keep the imported license, and this is reported as a failure.
            if (desired != null) { string imported = _ReadTokenFromLicenseFile(licensePath); if (imported != null && imported != desired) return (false, StringTable.StringResource111()); }
            return _Finish((true, StringTable.StringResource3()));
        }
        catch (Exception ex) { return (false, ex.Message); }
        finally
        {
            _productKeyOverride = null;
            Initialize();
            _EndCheck();
        }
    }

    /// <summary>Raises <see cref="LicenseChanged"/> and passes the result through.</summary>
    private (bool ok, string message) _Finish((bool ok, string message) result)
    {
        LicenseChanged?.Invoke(this, EventArgs.Empty);
        return result;
    }

    /// <summary>
    /// Starts (or checks) this product's trial for <paramref name="email"/>. Refused when
    /// the app offers no trial, the email is not valid, or the machine already runs under
    /// another product's license.
    /// </summary>
    /// <param name="email">The user's email address; validated with <see cref="IsValidEmail"/>.</param>
    /// <param name="progress">Optional callback for short status lines while the call is in flight.</param>
    public async Task<(bool ok, string message)> StartTrialAsync(string email, Action<string> progress = null)
    {
        if (!Options.TrialOffered) return (false, string.Concat(StringTable.StringResource112(), DisplayName, StringTable.StringResource46()));
        if (!IsValidEmail(email)) return (false, StringTable.StringResource113());
        Initialize();
        // This refuses a trial while the machine already runs under a different product key of
        // this app, so an existing license is not overwritten by a trial.
        if (IsAllowedToRun && !string.Equals(_currentProductKey, Options.ProductKey, StringComparison.OrdinalIgnoreCase))
            return (false, $"{StringTable.StringResource114()}{DisplayNameOf(_currentProductKey)}{StringTable.StringResource115()}{DisplayNameOf(Options.ProductKey)}{StringTable.StringResource46()}");
        // The stub gives the manager a license file for this product and machine before the trial
        // call. An existing token is never overwritten.
        _EnsureTrialStub();
        _productKeyOverride = Options.AdditionalProductKeys.Count == 0 ? null : Options.ProductKey;
        try
        {
            var result = await _RunLicenseOperationAsync(() => LicenseManager.StartOrCheckTrialAsync(email.Trim()), progress);
            return result.ok ? _Finish(result) : result;
        }
        finally
        {
            _productKeyOverride = null;
            Initialize();
        }
    }

    public static bool IsValidEmail(string email)
    {
        if (string.IsNullOrWhiteSpace(email)) return false;
        string trimmed = email.Trim();
        // 254 is the maximum total address length. Requiring Address to equal the input rejects
        // display-name forms that MailAddress would otherwise accept.
        return trimmed.Length <= 254
            && MailAddress.TryCreate(trimmed, out MailAddress address)
            && address.Address == trimmed
            && address.Host.Contains('.')
            && !address.Host.StartsWith('.')
            && !address.Host.EndsWith('.');
    }

    /// <summary>Writes a license file stub for this product and machine unless the file
    /// already holds a license token.</summary>
    private void _EnsureTrialStub()
    {
        try
        {
            string licensePath = LicenseFilePath;
            if (File.Exists(licensePath))
            {
                try
                {
                    using var doc = JsonDocument.Parse(File.ReadAllText(licensePath));
                    // A file that already holds a non-empty token is left as it is.
                    if (!string.IsNullOrEmpty(doc.RootElement.GetProperty(StringTable.StringResource9()).GetString())) return;
                }
                catch (Exception ex) when (ex is JsonException || ex is KeyNotFoundException || ex is InvalidOperationException) { }
            }
            string dir = Path.GetDirectoryName(licensePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(licensePath, JsonSerializer.Serialize(new Dictionary<string, object>
            {
                [StringTable.StringResource2()] = Options.ProductKey,
                [StringTable.StringResource10()] = MachineInstallId(),
                [StringTable.StringResource11()] = StringTable.StringResource12(),
                [StringTable.StringResource9()] = StringTable.StringResource3(),
                [StringTable.StringResource4()] = StringTable.StringResource3(),
                [StringTable.StringResource5()] = StringTable.StringResource3(),
                [StringTable.StringResource13()] = DateTimeOffset.UtcNow,
            }));
        }
        catch { }
    }

    /// <summary>A per-product machine id: a hash of the product key and the machine's id
    /// (from <see cref="AppLicenseOptions.MachineIdOverride"/> or the registry), or a fresh
    /// GUID when no machine id is available.</summary>
    public string MachineInstallId()
    {
        string machineId = null;
        try { machineId = Options.MachineIdOverride?.Invoke(); } catch { }
        if (string.IsNullOrWhiteSpace(machineId))
        {
            try { machineId = Registry.LocalMachine.OpenSubKey(StringTable.StringResource14())?.GetValue(StringTable.StringResource15()) as string; } catch { }
        }
        // Without a machine id this returns a new GUID on every call, so the value is not stable
        // across calls.
        if (string.IsNullOrWhiteSpace(machineId)) return Guid.NewGuid().ToString(StringTable.StringResource16());
        // The product key is part of the hashed input, so the same machine yields a different id
        // for each product. The machine id is trimmed and lower-cased so case and stray spaces do
        // not change it.
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Options.ProductKey + StringTable.StringResource17() + machineId.Trim().ToLowerInvariant()));
        // Only the first 16 of the 32 hash bytes are kept, giving 32 lowercase hex characters.
        return Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
    }

    public DateTimeOffset? ExpiresUtc()
    {
        using JsonDocument payload = _ReadTokenPayload();
        if (payload == null) return null;
        try { return DateTimeOffset.FromUnixTimeSeconds(payload.RootElement.GetProperty(StringTable.StringResource18()).GetInt64()); }
        catch { return null; }
    }

    public int? FullLicenseDaysRemaining()
    {
        if (!IsLicensed || ExpiresUtc() is not { } expires) return null;
        // Partial days round up and past expiry is clamped to zero. For example, 36 hours left is
        // 1.5 days, which gives 2, and 3 hours past expiry gives 0.
        return Math.Max(0, (int)Math.Ceiling((expires - DateTimeOffset.UtcNow).TotalDays));
    }

    /// <summary>License details read from the license token, or null when there is none.</summary>
    public AppLicenseDetails Details()
    {
        using JsonDocument payload = _ReadTokenPayload();
        if (payload == null) return null;
        try
        {
            JsonElement root = payload.RootElement;

            string ReadString(string key)
            {
                if (!root.TryGetProperty(key, out var value) || value.ValueKind != JsonValueKind.String)
                    return null;
                return value.GetString();
            }

            DateTimeOffset? ReadUnixTime(string key)
            {
                try
                {
                    if (!root.TryGetProperty(key, out var value) || value.ValueKind != JsonValueKind.Number || !value.TryGetInt64(out long s)) return null;
                    return DateTimeOffset.FromUnixTimeSeconds(s);
                }
                catch (ArgumentOutOfRangeException) { return null; }
            }

            string type = root.TryGetProperty(StringTable.StringResource19(), out var nested) && nested.ValueKind == JsonValueKind.Object
                && nested.TryGetProperty(StringTable.StringResource20(), out var nestedValue) && nestedValue.ValueKind == JsonValueKind.String ? nestedValue.GetString() : null;
            return new AppLicenseDetails(
                ReadString(StringTable.StringResource2()) ?? _currentProductKey,
                ReadString(StringTable.StringResource21()),
                ReadString(StringTable.StringResource22()),
                type,
                ReadUnixTime(StringTable.StringResource23()),
                ReadUnixTime(StringTable.StringResource18()),
                Environment.MachineName,
                Options.AppVersion ?? _EntryAssemblyVersion(),
                StatusText());
        }
        catch { return null; }
    }

    private static string _EntryAssemblyVersion()
    {
        try { return Assembly.GetEntryAssembly()?.GetName().Version?.ToString(3) ?? StringTable.StringResource3(); }
        catch { return StringTable.StringResource3(); }
    }

    /// <summary>Decodes the payload part of the license token stored in the license file,
    /// or null when the file, token or payload is missing or unreadable.</summary>
    private JsonDocument _ReadTokenPayload()
    {
        try
        {
            string licensePath = LicenseFilePath;
            if (!File.Exists(licensePath)) return null;
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(licensePath));
            string token = doc.RootElement.TryGetProperty(StringTable.StringResource9(), out var t) && t.ValueKind == JsonValueKind.String ? t.GetString() : null;
            string[] parts = token?.Split('.');
            // Only three dot-separated parts are accepted, and the middle part is the payload.
            if (parts == null || parts.Length != 3) return null;
            // The token payload is base64url, so its URL-safe characters are mapped back to
            // standard base64 before decoding.
            string body = parts[1].Replace('-', '+').Replace('_', '/');
            // This pads to a multiple of four. A length of 10 gets two '=', a length of 12 gets
            // none.
            body = body.PadRight(body.Length + (4 - body.Length % 4) % 4, '=');
            // The caller owns the returned document and must dispose of it.
            return JsonDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(body)));
        }
        catch { return null; }
    }

    public string StatusText()
    {
        string description = Options.FreeTierDescription;

        string WithDescription(string label) => description != null ? label + StringTable.StringResource37() + description : label;

        LicenseStatus status;
        bool pinRejected;
        lock (_gate)
        {
            status = LicenseManager.Status;
            pinRejected = _pinRejected;
        }
        // The in-flight state takes precedence over pin rejection and every license status.
        if (IsChecking) return description != null ? StringTable.StringResource24() + description : StringTable.StringResource25();
        if (pinRejected) return WithDescription(StringTable.StringResource26());
        string name = DisplayNameOf(_currentProductKey);
        switch (status)
        {
            case LicenseStatus.FullLicense:
                string label = Options.ShowProductNameInStatus ? name + StringTable.StringResource28() : StringTable.StringResource27();
                if (ExpiresUtc() is not { } expires) return label;
                return $"{label}{StringTable.StringResource29()}{expires.ToLocalTime().ToString(StringTable.StringResource30())}{StringTable.StringResource31()}{FullLicenseDaysRemaining()}{StringTable.StringResource32()}";
            case LicenseStatus.TrialActive:
                // Trial days read as 0 here when TrialDaysRemaining is null.
                int days = TrialDaysRemaining.GetValueOrDefault();
                string trialText = $"{StringTable.StringResource33()}{days}{StringTable.StringResource34()}{(days == 1 ? StringTable.StringResource3() : StringTable.StringResource35())}{StringTable.StringResource36()}";
                string suffix = Options.TrialStatusSuffix;
                if (string.IsNullOrEmpty(suffix)) return trialText;
                return trialText + StringTable.StringResource37() + suffix;
            case LicenseStatus.TrialExpired:
                return description != null ? StringTable.StringResource38() + description : StringTable.StringResource39() + name;
            default:
                // A non-licensed status with a past expiry in the token is reported as an expired
                // license, not a plain unlicensed state.
                if (ExpiresUtc() is { } expired && expired < DateTimeOffset.UtcNow)
                {
                    string expiredAt = expired.ToLocalTime().ToString(StringTable.StringResource30());
                    if (description != null) return $"{StringTable.StringResource40()}{expiredAt}{StringTable.StringResource41()}{description}";
                    return $"{StringTable.StringResource40()}{expiredAt}{StringTable.StringResource42()}{name}";
                }
                string notLicensedText = Options.NotLicensedText;
                if (!string.IsNullOrEmpty(notLicensedText)) return notLicensedText;
                if (description != null) return description;
                if (!Options.TrialOffered) return StringTable.StringResource43();
                return StringTable.StringResource44();
        }
    }

    /// <summary>A warning when the trial or the full license ends within the configured
    /// warning days, else null.</summary>
    public string ExpiryWarning()
    {
        // The trial warning takes priority, so at most one warning is returned.
        if (TrialDaysRemaining is { } trialDays && trialDays <= Options.TrialWarningDays)
            return $"{StringTable.StringResource45()}{trialDays}{StringTable.StringResource34()}{(trialDays == 1 ? StringTable.StringResource3() : StringTable.StringResource35())}{StringTable.StringResource46()}";
        if (FullLicenseDaysRemaining() is { } licenseDays && licenseDays <= Options.LicenseWarningDays)
            return $"{StringTable.StringResource47()}{licenseDays}{StringTable.StringResource34()}{(licenseDays == 1 ? StringTable.StringResource3() : StringTable.StringResource35())}{StringTable.StringResource46()}";
        return null;
    }

    private LicenseManagerConfig _BuildManagerConfig() => new LicenseManagerConfig
    {
        AppName = _currentProductKey,
        ApiBaseUrl = _EffectiveApiBaseUrl(),
        ApiKey = string.Empty,
        LicenseFilePath = LicenseFilePath,
    };

    private string _ApiUrlOverride()
    {
        try
        {
            string url = Options.ApiUrlOverride?.Invoke();
            return string.IsNullOrWhiteSpace(url) ? null : url;
        }
        catch { return null; }
    }

    private string _EffectiveApiBaseUrl() => _ApiUrlOverride() ?? _currentApiBaseUrl;

    private static bool _IsClockError(string error) => error != null && error.Contains(StringTable.StringResource48(), StringComparison.OrdinalIgnoreCase);

    /// <summary>True for the transport failure that triggers the fallback API URL.</summary>
    private static bool _IsTransportError(string s) => s != null && s.StartsWith(StringTable.StringResource49(), StringComparison.Ordinal);

    private static string _ReadTokenFromLicenseFile(string licensePath) => _ReadStringProperty(licensePath, StringTable.StringResource9());

    private static string _ReadProductKeyFromLicenseFile(string licensePath) => _ReadStringProperty(licensePath, StringTable.StringResource2());

    /// <summary>Reads the string value of the named property out of a license JSON file,
    /// or null when the file/property is missing, unreadable or empty.</summary>
    private static string _ReadStringProperty(string licensePath, string jsonKey)
    {
        try
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(licensePath));
            if (!doc.RootElement.TryGetProperty(jsonKey, out var value) || value.ValueKind != JsonValueKind.String) return null;
            string text = value.GetString();
            return string.IsNullOrEmpty(text) ? null : text;
        }
        catch { return null; }
    }

    /// <summary>Extracts a readable message from the server's JSON error envelope,
    /// falling back to the raw body with outer JSON quotes stripped.</summary>
    public static string CleanError(string error)
    {
        if (string.IsNullOrWhiteSpace(error)) return StringTable.StringResource50();
        try
        {
            using var doc = JsonDocument.Parse(error);
            if (doc.RootElement.ValueKind == JsonValueKind.Object)
                foreach (string k in new[] { StringTable.StringResource51(), StringTable.StringResource52(), StringTable.StringResource53(), StringTable.StringResource54() })
                    if (doc.RootElement.TryGetProperty(k, out var v) && v.ValueKind == JsonValueKind.String) return v.GetString();
            if (doc.RootElement.ValueKind == JsonValueKind.String) return doc.RootElement.GetString();
        }
        catch (JsonException) { }
        // Input that is not JSON, or JSON without a known string field, is returned trimmed with
        // surrounding double quotes removed.
        return error.Trim().Trim('"');
    }
}
