/*
 * Talks to a licensing HTTP service through one HttpClient. Activate and StartTrial build request
 * objects and pass them to PostJsonAsync, while GetTokenStatus builds its own request. Every
 * request carries the API key in a header and sends a JSON body. Activate and GetTokenStatus also
 * send the Fingerprint hash of the product key and the Windows machine name. Nothing throws to the
 * caller: the post calls return a KeyValueRecord holding either a parsed ActivationResponse or an
 * error message, and the status check returns null.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Threading.Tasks;
using Resources;

namespace Activation;

internal sealed class LicenseClient
{
    private readonly HttpClient _httpClient;

    private readonly string _productKey;

    private readonly string _apiKey;

    /// <summary>
    /// Trailing slashes are stripped from baseUrl before it is parsed, and an invalid URL throws
    /// here at construction rather than on a later call.
    /// </summary>
    internal LicenseClient(string baseUrl, string productKey, string apiKey)
    {
        _httpClient = new HttpClient
        {
            BaseAddress = new Uri(baseUrl.TrimEnd('/')),
        };
        _productKey = productKey;
        _apiKey = apiKey;
    }

    internal Task<KeyValueRecord> Activate(string licenseKey, string email)
    {
        // MachineId is an empty string when the fingerprint cannot be read, and the request is
        // still sent.
        return PostJsonAsync<ActivationRequest>(StringTable.StringResource105(), new ActivationRequest
        {
            ProductKey = _productKey,
            LicenseKey = licenseKey,
            Email = email,
            MachineId = Fingerprint.Compute(_productKey),
            MachineName = Environment.MachineName,
        });
    }

    internal Task<KeyValueRecord> StartTrial(string installId, string email)
    {
        // A null email is sent as an empty string, and trial requests carry no machine
        // fingerprint.
        return PostJsonAsync<TrialRequest>(StringTable.StringResource106(), new TrialRequest
        {
            ProductKey = _productKey,
            InstallId = installId,
            Email = email ?? string.Empty,
        });
    }

    /// <summary>
    /// Returns the server's status in lower case. It returns null on a non-success response, on a
    /// missing or blank status, or on any exception, so null stands for both an unknown status and
    /// a failed call.
    /// </summary>
    internal async Task<string> GetTokenStatus(string token)
    {
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, StringTable.StringResource133());
            request.Headers.Add(StringTable.StringResource129(), _apiKey);
            request.Content = JsonContent.Create(new TokenRequest
            {
                Token = token,
                AppVersion = GetAppVersion(),
                MachineId = Fingerprint.Compute(_productKey),
                MachineName = Environment.MachineName,
            });
            using var response = await _httpClient.SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }

            var status = await response.Content.ReadFromJsonAsync<ResponseStatus>();
            return string.IsNullOrWhiteSpace(status?.Status) ? null : status.Status.ToLowerInvariant();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Prefers the informational version and falls back to the assembly version. Text from the
    /// first '+' onward is dropped, so a value of the form A+B is sent as A. A '+' at index 0 is
    /// kept because plusIndex must be positive. Any failure yields null.
    /// </summary>
    private static string GetAppVersion()
    {
        try
        {
            var assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
            {
                return null;
            }

            var attribute = assembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), inherit: false)
                .OfType<AssemblyInformationalVersionAttribute>().FirstOrDefault();
            var version = string.IsNullOrWhiteSpace(attribute?.InformationalVersion)
                ? assembly.GetName().Version?.ToString()
                : attribute!.InformationalVersion;

            if (string.IsNullOrWhiteSpace(version))
            {
                return null;
            }

            var plusIndex = version.IndexOf('+');
            return plusIndex > 0 ? version[..plusIndex] : version;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Results come as (response, null) on success and (null, message) on failure. A failed status
    /// uses the body as the message, or, if the body is blank, table text joined with the numeric
    /// code and reason phrase. Transport errors get a table prefix, and other exceptions, including
    /// JSON parse errors, pass their message through. A success body of JSON null gives a record
    /// with both values null.
    /// </summary>
    private async Task<KeyValueRecord> PostJsonAsync<T>(string url, T payload)
    {
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            request.Headers.Add(StringTable.StringResource129(), _apiKey);
            request.Content = JsonContent.Create(payload);
            using var response = await _httpClient.SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                var body = await response.Content.ReadAsStringAsync();
                return new KeyValueRecord(null, string.IsNullOrWhiteSpace(body)
                    ? StringTable.StringResource130() + (int)response.StatusCode + StringTable.StringResource131() + response.ReasonPhrase
                    : body);
            }

            return new KeyValueRecord(await response.Content.ReadFromJsonAsync<ActivationResponse>(), null);
        }
        catch (HttpRequestException ex)
        {
            return new KeyValueRecord(null, StringTable.StringResource132() + ex.Message);
        }
        catch (Exception ex)
        {
            return new KeyValueRecord(null, ex.Message);
        }
    }
}
