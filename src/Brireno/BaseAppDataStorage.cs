/*
 * Defines the versioning contract for stored values and the shared JSON layer that the app data
 * backends build on. Set serializes a value, wraps it with its type's Version in a VersionedData
 * envelope and hands the envelope string to the subclass's SetRaw. Get reverses this, calling the
 * type's ConvertFromVersion when the stored version differs. Subclasses supply only raw string
 * storage, removal and clearing.
 */
using System.Runtime.Versioning;
using System.Text.Json;
using System.Text.Json.Serialization;
using Brireno.IPC.Handlers;
using Brireno.Utils;
using Serilog;
using Windows.Storage;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Security.Credentials;

namespace Brireno;

public interface IVersioned
{
    internal static abstract uint Version { get; }
    internal static abstract IVersioned ConvertFromVersion(uint version, string json);
    internal static IVersioned DefaultConvertFromVersion(uint _version, string _json) =>
        throw new InvalidOperationException("ConvertFromVersion method should not be called when there is only one version of the class.");
}

internal abstract class BaseAppDataStorage : IAppDataStorage
{
    /// <summary>
    /// Credentials go to their own store rather than through Get and Set, so they never appear in
    /// the JSON entries.
    /// </summary>
    public ICredentialStore Creds { get; } = new WindowsCredentialStore();

    protected abstract string? GetRaw(string key);
    protected abstract void SetRaw(string key, string value);

    public abstract void Remove(string key);
    public abstract void Clear();

    /// <summary>
    /// Data stored under an older version is converted by the type; a missing or unreadable entry
    /// reads as null.
    /// </summary>
    public T? Get<T>(string key) where T : class, IVersioned
    {
        var raw = GetRaw(key);
        if (raw == null) return null;

        try
        {
            var versioned = JsonSerializer.Deserialize<VersionedData>(raw, JsonSerializerEx.DefaultOptions);
            if (versioned == null) return null;

            // Example: an envelope stored with Version 1 read as a type whose Version is 2 goes to
            // ConvertFromVersion(1, data), which receives the inner JSON string, not the envelope.
            return versioned.Version == T.Version
                ? JsonSerializer.Deserialize<T>(versioned.Data, JsonSerializerEx.DefaultOptions)
                : (T)T.ConvertFromVersion(versioned.Version, versioned.Data);
        }
        catch (Exception e)
        {
            Log.Error(e, "Couldn't read app data {Key}", key);
            return null;
        }
    }

    public void Set<T>(string key, T value) where T : class, IVersioned
    {
        var data = JsonSerializer.Serialize(value, JsonSerializerEx.DefaultOptions);
        SetRaw(key, JsonSerializer.Serialize(new VersionedData(T.Version, data), JsonSerializerEx.DefaultOptions));
    }
}
