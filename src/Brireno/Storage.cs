/*
 * Provides the Windows credential store and two app data backends for BaseAppDataStorage.
 * WindowsCredentialStore keeps UTF-8 strings as generic credentials whose target names carry a
 * per-flavour prefix, logging and returning null or false when a call fails.
 * PackagedLocalAppDataStorage writes to the packaged app's local settings, suffixing keys with the
 * flavour and splitting values longer than ChunkSize characters into numbered parts of a composite
 * value. DevelopmentLocalAppDataStorage keeps everything in a dictionary loaded from a JSON file
 * at construction and rewrites that file one second after the latest change.
 */
using System.Threading.Tasks;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Text;
using System.Text.Json;
using Serilog;
using Windows.Storage;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Security.Credentials;

namespace Brireno;

internal class WindowsCredentialStore : ICredentialStore
{
    /// <summary>
    /// Prefix keeps credentials of each flavour apart, e.g. key "token" becomes
    /// "Brireno-&lt;flavour&gt;/token".
    /// </summary>
    private static readonly string TARGET_PREFIX = $"Brireno-{Flavour.Current}/";

    /// <summary>
    /// Returns null both when no credential exists and when the read fails; only the log level
    /// tells the two apart.
    /// </summary>
    public unsafe string? Get(string targetName)
    {
        string fullTargetName = TARGET_PREFIX + targetName;
        fixed (char* fullTargetNamePtr = fullTargetName)
        {
            CREDENTIALW* credentialPtr = null;
            if (PInvoke.CredRead(new PCWSTR(fullTargetNamePtr), CRED_TYPE.CRED_TYPE_GENERIC, 0, &credentialPtr))
            {
                // CredRead allocates the CREDENTIALW it hands back; the finally block frees it
                // with CredFree after the blob has been copied into a managed string.
                try
                {
                    var credential = *credentialPtr;
                    // The blob holds UTF-8 bytes, matching how Set encodes the value.
                    var credentialBlob = new ReadOnlySpan<byte>(credential.CredentialBlob, (int)credential.CredentialBlobSize);

                    Log.Debug("Retrieved credential for '{TargetName}' from Windows Credential Manager", targetName);
                    return Encoding.UTF8.GetString(credentialBlob);
                }
                finally
                {
                    PInvoke.CredFree(credentialPtr);
                }
            }
            else
            {
                int error = Marshal.GetLastWin32Error();
                
                // ERROR_NOT_FOUND is a normal condition when credential doesn't exist
                if (error == (int)WIN32_ERROR.ERROR_NOT_FOUND)
                {
                    Log.Debug("Credential for '{TargetName}' not found in Windows Credential Manager", targetName);
                }
                else
                {
                    string errorName = GetCredentialErrorName(error);
                    Log.Warning("Failed to read credential for '{TargetName}' from Windows Credential Manager. Error: {ErrorCode} ({ErrorName})", 
                        targetName, error, errorName);
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Returns false rather than throwing when the write fails. Both the target name and the value
    /// bytes are pinned because CREDENTIALW holds raw pointers to them while CredWrite runs.
    /// </summary>
    public unsafe bool Set(string targetName, string value)
    {
        string fullTargetName = TARGET_PREFIX + targetName;
        fixed (char* fullTargetNamePtr = fullTargetName)
        {
            var valueBytes = Encoding.UTF8.GetBytes(value);
            fixed (byte* valueBytesPtr = valueBytes)
            {
                // CRED_PERSIST_LOCAL_MACHINE keeps the credential across logon sessions on this
                // machine; writing an existing target again replaces its previous value.
                var credential = new CREDENTIALW
                {
                    Type = CRED_TYPE.CRED_TYPE_GENERIC,
                    TargetName = new PWSTR(fullTargetNamePtr),
                    CredentialBlob = valueBytesPtr,
                    CredentialBlobSize = (uint)valueBytes.Length,
                    Persist = CRED_PERSIST.CRED_PERSIST_LOCAL_MACHINE,
                    // UserName and Comment are NULL for security
                    UserName = default,
                    Comment = default
                };

                bool success = PInvoke.CredWrite(credential, 0);
                if (success)
                {
                    Log.Debug("Successfully stored credential for '{TargetName}' in Windows Credential Manager", targetName);
                }
                else
                {
                    int error = Marshal.GetLastWin32Error();
                    string errorName = GetCredentialErrorName(error);
                    Log.Error("Failed to store credential for '{TargetName}' in Windows Credential Manager. Error: {ErrorCode} ({ErrorName})", 
                        targetName, error, errorName);
                }
                return success;
            }
        }
    }

    /// <summary>
    /// Returns false for any failed delete, including a target that never existed, and logs it only
    /// at debug level.
    /// </summary>
    public unsafe bool Remove(string targetName)
    {
        string fullTargetName = TARGET_PREFIX + targetName;
        fixed (char* fullTargetNamePtr = fullTargetName)
        {
            if (PInvoke.CredDelete(new PCWSTR(fullTargetNamePtr), CRED_TYPE.CRED_TYPE_GENERIC, 0))
            {
                Log.Debug("Successfully removed credential for '{TargetName}' from Windows Credential Manager", targetName);
                return true;
            }
            else
            {
                Log.Debug("Failed to remove credential for '{TargetName}' from Windows Credential Manager (may not exist)", targetName);
                return false;
            }
        }
    }
    
    /// <summary>
    /// Maps the Win32 codes these credential calls commonly report to readable text; an unlisted
    /// code such as 1234 gives "Unknown error code: 1234 (0x4D2)".
    /// </summary>
    private static string GetCredentialErrorName(int errorCode)
    {
        return (WIN32_ERROR)(uint)errorCode switch
        {
            WIN32_ERROR.ERROR_NO_SUCH_LOGON_SESSION => "ERROR_NO_SUCH_LOGON_SESSION - Logon session doesn't exist or has no credential set",
            WIN32_ERROR.ERROR_INVALID_PARAMETER => "ERROR_INVALID_PARAMETER - Invalid parameter or field cannot be changed",
            WIN32_ERROR.ERROR_INVALID_FLAGS => "ERROR_INVALID_FLAGS - Invalid flags specified",
            WIN32_ERROR.ERROR_BAD_USERNAME => "ERROR_BAD_USERNAME - Invalid UserName format",
            WIN32_ERROR.ERROR_NOT_FOUND => "ERROR_NOT_FOUND - Credential not found or CRED_PRESERVE_CREDENTIAL_BLOB used incorrectly",
            WIN32_ERROR.ERROR_ACCESS_DENIED => "ERROR_ACCESS_DENIED - Access denied, insufficient permissions",
            _ => $"Unknown error code: {errorCode} (0x{errorCode:X})"
        };
    }
}

/// <summary>
/// App data storage backed by the packaged app's local settings
/// </summary>
internal class PackagedLocalAppDataStorage : BaseAppDataStorage
{
    private readonly ApplicationDataContainer _appData;
    /// <summary>
    /// A value of up to 4000 characters is stored as one plain string; longer values are split into
    /// at most 8 chunks, so 32000 characters is the most SetRaw accepts.
    /// </summary>
    private const int ChunkSize = 4000; // Slightly less than 4096 to account for overhead
    private const int MaxChunks = 8; // 8 * 4000 = 32KB limit

    public PackagedLocalAppDataStorage()
    {
        _appData = ApplicationData.Current.LocalSettings;
    }

    /// <summary>
    /// Clears every entry in local settings, not only keys that carry this flavour's suffix.
    /// </summary>
    public override void Clear()
    {
        _appData.Values.Clear();
    }

    public override void Remove(string key)
    {
        // Keys are suffixed with the flavour, e.g. "TosAccepted" becomes "TosAccepted-<flavour>",
        // so flavours sharing the same local settings keep separate values.
        var keyWithFlavour = $"{key}-{Flavour.Current}";
        _appData.Values.Remove(keyWithFlavour);
    }

    protected override string? GetRaw(string key)
    {
        var keyWithFlavour = $"{key}-{Flavour.Current}";
        
        if (!_appData.Values.TryGetValue(keyWithFlavour, out var raw))
        {
            return null; // Key doesn't exist
        }

        if (raw is string strValue)
        {
            // Single value stored as string
            return strValue;
        }
        else if (raw is ApplicationDataCompositeValue composite)
        {
            // Chunked value stored as composite
            var chunks = new List<string>();
            // Reads chunk_0, chunk_1 and so on until the first missing index; a non-string chunk
            // contributes an empty string.
            for (int i = 0; ; i++)
            {
                if (!composite.TryGetValue($"chunk_{i}", out var chunk))
                {
                    break; // No more chunks
                }
                chunks.Add(chunk as string ?? string.Empty);
            }
            return string.Concat(chunks);
        }
        else
        {
            // Unexpected type, clear and return null
            Log.Error("Unexpected value type for {Key}.", key);
            // An entry of any other type is removed, so later reads find the key missing.
            Remove(key);
            return null;
        }
    }

    protected override void SetRaw(string key, string value)
    {
        var keyWithFlavour = $"{key}-{Flavour.Current}";
        
        if (value.Length <= ChunkSize)
        {
            // Small value, store as single string
            _appData.Values[keyWithFlavour] = value;
            return;
        }
        
        // Values over 32000 characters are logged and not written, leaving any earlier stored
        // value as it was.
        if (value.Length > ChunkSize * MaxChunks)
        {
            Log.Error("Value for {Key} is too large to store.", key);
            return;
        }
        
        if (value.Length > ChunkSize * MaxChunks / 2)
        {
            Log.Warning("Value of {Size} for {Key} is approaching app data size limit!", value.Length, key);
        }

        // Large value, use chunking
        var composite = new ApplicationDataCompositeValue();
        
        // Example: a 9500-character value exceeds 4000, stays under the 16000 warning threshold,
        // and is stored as chunk_0 and chunk_1 of 4000 characters each and chunk_2 of 1500.
        for (var i = 0; i < value.Length; i += ChunkSize)
        {
            var chunkSize = Math.Min(ChunkSize, value.Length - i);
            var chunk = value.Substring(i, chunkSize);
            composite[$"chunk_{i / ChunkSize}"] = chunk;
        }

        // Assigning the new composite replaces whatever string or composite was stored under the
        // key, so extra chunks from a longer earlier value do not survive.
        _appData.Values[keyWithFlavour] = composite;
    }
}

/// <summary>
/// JSON-based storage implementation for development builds
/// </summary>
internal class DevelopmentLocalAppDataStorage : BaseAppDataStorage
{
    /// <summary>
    /// In-memory copy that every read and write uses; the file is read only once, in the
    /// constructor.
    /// </summary>
    private readonly Dictionary<string, string> _data;
    private readonly string _filePath;
    private readonly System.Timers.Timer _saveTimer;
    private readonly TimeSpan SaveInterval = TimeSpan.FromSeconds(1);

    public DevelopmentLocalAppDataStorage()
    {
        _filePath = Path.Combine(Utils.Paths.BrirenoAppData, $"development-app-data-{Flavour.Current}.json");
        // Blocks on the async load; a missing or unreadable file starts an empty store.
        _data = LoadData().GetAwaiter().GetResult();
        _saveTimer = new System.Timers.Timer(SaveInterval);
        _saveTimer.Elapsed += async (_, _) => await SaveData();
        // With AutoReset false, each started interval triggers at most one save.
        _saveTimer.AutoReset = false;
    }

    public override void Clear()
    {
        _data.Clear();
        // Deletes the file immediately instead of scheduling a save.
        Utils.File.Remove(_filePath);
    }

    public override void Remove(string key)
    {
        _data.Remove(key);
        ScheduleSave();
    }

    protected override string? GetRaw(string key)
    {
        return _data.TryGetValue(key, out var value) ? value : null;
    }

    protected override void SetRaw(string key, string value)
    {
        _data[key] = value;
        ScheduleSave();
    }

    /// <summary>
    /// Restarting the timer on each change debounces writes: a burst of Set and Remove calls less
    /// than a second apart produces one save, one second after the last call.
    /// </summary>
    private void ScheduleSave()
    {
        _saveTimer.Stop();
        _saveTimer.Start();
    }

    private async Task<Dictionary<string, string>> LoadData()
    {
        if (!File.Exists(_filePath)) return new Dictionary<string, string>();

        try
        {
            using var json = File.OpenRead(_filePath);
            return await JsonSerializer.DeserializeAsync<Dictionary<string, string>>(json, JsonSerializerEx.DefaultOptions) 
                   ?? new Dictionary<string, string>();
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to load development app data");
            return new Dictionary<string, string>();
        }
    }

    private async Task SaveData()
    {
        try
        {
            // File.Create truncates any existing file, so every save rewrites the whole
            // dictionary.
            using var file = File.Create(_filePath);
            await JsonSerializer.SerializeAsync(file, _data, JsonSerializerEx.DefaultOptions);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to save development app data");
        }
    }
}
