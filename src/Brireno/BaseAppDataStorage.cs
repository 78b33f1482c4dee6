using System.Runtime.Versioning;
using System.Text.Json;
using System.Text.Json.Serialization;
using Brireno.IPC.Handlers;
using Brireno.IPC.Payload.Outbound;
using Brireno.Services;
using Brireno.Utils;
using Serilog;
using Windows.Storage;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Security.Credentials;

namespace Brireno;

/// <summary>
/// Stored types declare their schema version and how to upgrade JSON written under an older one.
/// </summary>
public interface IVersioned
{
    internal static abstract uint Version { get; }
    internal static abstract IVersioned ConvertFromVersion(uint version, string json);
    /// <summary>
    /// Types with a single version route to this, so reaching it means stored data claims a version
    /// that was never defined.
    /// </summary>
    internal static IVersioned DefaultConvertFromVersion(uint _version, string _json) =>
        throw new InvalidOperationException("ConvertFromVersion method should not be called when there is only one version of the class.");
}

/// <summary>
/// Every storage variant shares the Windows credential store for secrets; plain settings go through
/// GetRaw and SetRaw.
/// </summary>
internal abstract class BaseAppDataStorage : IAppDataStorage
{
    public ICredentialStore Creds { get; } = new WindowsCredentialStore();

    protected abstract string? GetRaw(string key);
    protected abstract void SetRaw(string key, string value);

    public abstract void Remove(string key);
    public abstract void Clear();
}
