/*
 * Typed accessors over IAppDataStorage for a few per-install flags and an anonymous user id. Each
 * value is wrapped in its own small IVersioned class, so Get and Set store it as versioned JSON
 * under that class's Key string. The boolean flags are stored only when true: setting false
 * removes the key, and a missing or unreadable entry reads as false. The anonymous id is created
 * on first read and then persisted, so later reads return the same string.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Serilog;

namespace Brireno;
    
internal static class IAppDataStorageExtension {
    /// <summary>
    /// Returns the stored id on every later call; if a stored entry can't be read, Get returns null
    /// and a freshly generated id overwrites it.
    /// </summary>
    internal static string GetAnonymousUserId(this IAppDataStorage store) {
        // If we don't have a copy of it it, generate and store a random GUID
        var id = store.Get<AnonymousUserIdKey>(AnonymousUserIdKey.Key)?.Value;
        if (id == null)
        {
            id = Guid.NewGuid ().ToString();
            store.Set(AnonymousUserIdKey.Key, new AnonymousUserIdKey(id));
        }

        return id;
    }

    /// <summary>
    /// A false value deletes the entry instead of storing false, so absence and false mean the same
    /// thing to the reader.
    /// </summary>
    internal static void SetMsStoreJustUpdated(this IAppDataStorage store, bool isPending) {
        if (isPending)
        {
            store.Set(MsStoreJustUpdatedKey.Key, new MsStoreJustUpdatedKey(true));
        }
        else
        {
            store.Remove(MsStoreJustUpdatedKey.Key);
        }
    }

    /// <summary>
    /// One-shot read: a pending flag is reported once and then removed, so the next call returns
    /// false unless SetMsStoreJustUpdated(true) runs again.
    /// </summary>
    internal static bool GetAndClearMsStoreJustUpdated(this IAppDataStorage store) {
        var value = store.Get<MsStoreJustUpdatedKey>(MsStoreJustUpdatedKey.Key)?.IsPending ?? false;
        if (value)
        {
            store.Remove(MsStoreJustUpdatedKey.Key);
        }
        return value;
    }

    internal static void SetOnboardingCompleted(this IAppDataStorage store, bool isCompleted) {
        if (isCompleted)
        {
            store.Set(OnboardingCompletedKey.Key, new OnboardingCompletedKey(true));
        }
        else
        {
            store.Remove(OnboardingCompletedKey.Key);
        }
    }

    internal static bool HasCompletedOnboarding(this IAppDataStorage store) {
        return store.Get<OnboardingCompletedKey>(OnboardingCompletedKey.Key)?.IsCompleted ?? false;
    }

    internal static void SetTosAccepted(this IAppDataStorage store, bool isAccepted) {
        if (isAccepted)
        {
            store.Set(TosAcceptedKey.Key, new TosAcceptedKey(true));
        }
        else
        {
            store.Remove(TosAcceptedKey.Key);
        }
    }

    internal static bool HasAcceptedTos(this IAppDataStorage store) {
        return store.Get<TosAcceptedKey>(TosAcceptedKey.Key)?.IsAccepted ?? false;
    }
}


/// <summary>
/// Each of these key classes has only version 1, so Get deserializes it directly; an entry carrying
/// another version would reach DefaultConvertFromVersion, whose exception Get catches and turns
/// into null.
/// </summary>
[method: JsonConstructor]
internal class AnonymousUserIdKey(string value) : IVersioned
{
    static uint IVersioned.Version => 1;
    public string Value { get; set; } = value;
    static IVersioned IVersioned.ConvertFromVersion(uint version, string json)
        => IVersioned.DefaultConvertFromVersion(version, json);
    /// <summary>
    /// PackagedLocalAppDataStorage stores this under the key with a flavour suffix appended, e.g.
    /// "AnonymousUserId-&lt;flavour&gt;".
    /// </summary>
    internal static readonly string Key = "AnonymousUserId";
}

[method: JsonConstructor]
internal class MsStoreJustUpdatedKey(bool isPending) : IVersioned
{
    static uint IVersioned.Version => 1;
    public bool IsPending { get; set; } = isPending;
    static IVersioned IVersioned.ConvertFromVersion(uint version, string json)
        => IVersioned.DefaultConvertFromVersion(version, json);
    internal static readonly string Key = "MsStoreJustUpdated";
}

[method: JsonConstructor]
internal class OnboardingCompletedKey(bool isCompleted) : IVersioned
{
    static uint IVersioned.Version => 1;
    public bool IsCompleted { get; set; } = isCompleted;
    static IVersioned IVersioned.ConvertFromVersion(uint version, string json)
        => IVersioned.DefaultConvertFromVersion(version, json);
    internal static readonly string Key = "OnboardingCompleted";
}

[method: JsonConstructor]
internal class TosAcceptedKey(bool isAccepted) : IVersioned
{
    static uint IVersioned.Version => 1;
    public bool IsAccepted { get; set; } = isAccepted;
    static IVersioned IVersioned.ConvertFromVersion(uint version, string json)
        => IVersioned.DefaultConvertFromVersion(version, json);
    internal static readonly string Key = "TosAccepted";
}
