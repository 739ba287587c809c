/*
 * Local helpers for the license client. LicenseFile keeps a CachedLicense as indented JSON, and
 * Fingerprint derives a machine-bound id from a registry value and the product key. Every method
 * catches all exceptions, so callers see null, an empty string or a silent no-op.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.Win32;
using Resources;

namespace Activation;

internal static class LicenseFile
{
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true
    };

    /// <summary>
    /// Null means the file is missing, unreadable or malformed. The attributes fix the property
    /// names, so default options read what Save writes.
    /// </summary>
    internal static CachedLicense Load(string path)
    {
        try
        {
            if (!File.Exists(path))
            {
                return null;
            }

            return JsonSerializer.Deserialize<CachedLicense>(File.ReadAllText(path));
        }
        catch
        {
            return null;
        }
    }

    internal static void Delete(string path)
    {
        try
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        catch
        {
        }
    }

    internal static void Save(string path, CachedLicense license)
    {
        try
        {
            File.WriteAllText(path, JsonSerializer.Serialize(license, JsonOptions));
        }
        catch
        {
        }
    }
}

internal static class Fingerprint
{
    internal static string Compute(string productKey)
    {
        try
        {
            using var registryKey = Registry.LocalMachine.OpenSubKey(StringTable.StringResource14());
            var machineId = registryKey?.GetValue(StringTable.StringResource15()) as string;
            if (string.IsNullOrWhiteSpace(machineId))
            {
                return string.Empty;
            }

            var bytes = Encoding.UTF8.GetBytes(StringTable.StringResource107() + productKey + StringTable.StringResource17() + machineId);
            // Only the first 16 of the 32 hash bytes are hex encoded, which gives a 32-character
            // upper-case string.
            return Convert.ToHexString(SHA256.HashData(bytes), 0, 16);
        }
        catch
        {
            return string.Empty;
        }
    }
}
