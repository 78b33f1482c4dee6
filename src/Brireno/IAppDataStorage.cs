/*
 * Key-based storage of versioned class objects, with a separate credential store exposed through
 * Creds.
 */
namespace Brireno;


internal interface IAppDataStorage
{
    ICredentialStore Creds { get; }

    void Remove(string key);

    /// <summary>
    /// The nullable return lets a lookup come back empty.
    /// </summary>
    T? Get<T>(string key) where T : class, IVersioned;

    void Set<T>(string key, T value) where T : class, IVersioned;

    void Clear();
}
