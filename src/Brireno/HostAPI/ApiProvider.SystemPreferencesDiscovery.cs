/*
 * Defines PreferencesAnchor, a settings page link record.
 */
namespace Brireno.HostAPI;

internal record struct PreferencesAnchor(string Page,
                                         string DisplayName,
                                         string Uri,
                                         int Depth,
                                         string FluentIconName)
{
    /// <summary>
    /// Lets a five-item tuple stand in for a PreferencesAnchor, mapping items in field order.
    /// </summary>
    public static implicit operator PreferencesAnchor((string, string, string, int, string) value)
        => new(value.Item1, value.Item2, value.Item3, value.Item4, value.Item5);
}
