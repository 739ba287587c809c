using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Resources;

namespace Activation;

internal sealed class LicenseClient
{
    private readonly HttpClient _httpClient;

    private readonly string _productKey;

    private readonly string _apiKey;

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
        return PostJsonAsync<TrialRequest>(StringTable.StringResource106(), new TrialRequest
        {
            ProductKey = _productKey,
            InstallId = installId,
            Email = email ?? string.Empty,
        });
    }

    internal async Task<string> GetKeyId(string token)
    {
        // Every failure, including network errors and bad JSON, collapses to null, so callers
        // cannot tell a refusal from an outage.
        try
        {
            using var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, StringTable.StringResource133());
            httpRequestMessage.Headers.Add(StringTable.StringResource129(), _apiKey);
            httpRequestMessage.Content = JsonContent.Create(new TokenRequest
            {
                Token = token,
                AppVersion = GetAppVersion(),
                MachineId = Fingerprint.Compute(_productKey),
                MachineName = Environment.MachineName,
            });
            using var httpResponseMessage = await _httpClient.SendAsync(httpRequestMessage);
            if (!httpResponseMessage.IsSuccessStatusCode)
            {
                return null;
            }

            // A blank or missing status yields null, and any other status is lower-cased so
            // callers compare one case.
            var response = await httpResponseMessage.Content.ReadFromJsonAsync<ResponseStatus>();
            return string.IsNullOrWhiteSpace(response?.Status) ? null : response.Status.ToLowerInvariant();
        }
        catch
        {
            return null;
        }
    }

    private static string GetAppVersion()
    {
        try
        {
            var assembly = System.Reflection.Assembly.GetEntryAssembly();
            if (assembly == null)
            {
                return null;
            }

            var customAttribute = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<System.Reflection.AssemblyInformationalVersionAttribute>(
                (System.Collections.IEnumerable)assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyInformationalVersionAttribute), inherit: false)));
            // The informational version is preferred; the assembly version is used only when it is
            // missing or blank.
            var text = string.IsNullOrWhiteSpace(customAttribute?.InformationalVersion)
                ? assembly.GetName().Version?.ToString()
                : customAttribute!.InformationalVersion;

            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            // Build metadata after '+' is dropped, so "1.2.0+abc" becomes "1.2.0"; a leading '+'
            // (index 0) keeps the whole text.
            var num = text.IndexOf('+');
            return num > 0 ? text[..num] : text;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Exactly one of the two record values is set: the parsed response on success, or an error
    /// message on failure. This method never throws.
    /// </summary>
    private async Task<KeyValueRecord> PostJsonAsync<T>(string url, T payload)
    {
        try
        {
            using var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, url);
            httpRequestMessage.Headers.Add(StringTable.StringResource129(), _apiKey);
            httpRequestMessage.Content = JsonContent.Create(payload);
            using var httpResponseMessage = await _httpClient.SendAsync(httpRequestMessage);
            if (!httpResponseMessage.IsSuccessStatusCode)
            {
                // The server's own error body is passed back when present; otherwise the message
                // is built from the status code and reason phrase.
                var text = await httpResponseMessage.Content.ReadAsStringAsync();
                var text2 = string.IsNullOrWhiteSpace(text)
                    ? StringTable.StringResource130() + (int)httpResponseMessage.StatusCode + StringTable.StringResource131() + httpResponseMessage.ReasonPhrase
                    : text;
                return new KeyValueRecord(null, text2);
            }

            return new KeyValueRecord(await httpResponseMessage.Content.ReadFromJsonAsync<ActivationResponse>(), null);
        }
        catch (HttpRequestException ex)
        {
            return new KeyValueRecord(null, StringTable.StringResource132() + ex.Message);
        }
        catch (Exception ex2)
        {
            return new KeyValueRecord(null, ex2.Message);
        }
    }
}
