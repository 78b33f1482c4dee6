/*
 * String credentials keyed by target name; Set and Remove report their outcome as a bool, and Get
 * may return null.
 */
namespace Brireno;

internal interface ICredentialStore
{
    string? Get(string targetName);
    bool Set(string targetName, string value);
    bool Remove(string targetName);
}
