using Be.Vlaanderen.Basisregisters.Generators.Guid;
using System;
using System.Linq;
using System.Web;

namespace Brireno.HostAPI.AppDiscovery;

#nullable enable

// This struct is used to identify applications in the index
// We create these on unique attributes from collected applications so they can be lifted from the cache
internal readonly struct ApplicationId
{
    // Registered UUID v4 for application collection : used for generating deterministic UUIDs (v5) from application attributes
    private static readonly Guid ApplicationNamespace = new Guid("e972d3fc-244a-4623-8e22-ec5fd0188c32");

    /// <summary>
    /// Equality and hashing depend on this value alone.
    /// </summary>
    internal readonly Guid Guid;
    
    internal static readonly string IndexPathPrefix = "/Applications/";
    /// <summary>
    /// For example, "/Applications/" followed by the GUID in its default hyphenated form.
    /// </summary>
    internal string IndexPath => IndexPathPrefix + Guid.ToString();

    private ApplicationId(Guid Guid) => this.Guid = Guid;

    internal static ApplicationId? CreateFromIndexPath(string indexPath)
    {
        // Returns null, never throws, when the prefix is missing or the rest is not a valid GUID.
        if (!indexPath.StartsWith(IndexPathPrefix) || !Guid.TryParse(indexPath.AsSpan(IndexPathPrefix.Length), out var id))
            return null;
        return new ApplicationId(id);
    }

    internal static ApplicationId CreateFromIndexPathOrThrow(string indexPath)
    {
        var id = CreateFromIndexPath(indexPath);
        return id ?? throw new ArgumentException("Couldn't parse application id from path {Path}", indexPath);
    }

    internal static ApplicationId CreateForMsix(string familyName, string entryId, int entryIndex)
    {
        /* In case of multiple entries in a package, we need to create unique ids for each entry, but keep it reproducible.
         * So we need to include a `:` followed by the entry id in the name. To maintain compatibility, we don't do it for
         * legacy, single-entry packages */
        var name = $"msix:{familyName}";
        // Entry index 0 keeps the plain "msix:family" name, so it hashes to the same id as before.
        // Later entries get "msix:family|:entryId".
        if (entryIndex > 0)
            name += $"|:{entryId}";
        
        return new ApplicationId(Deterministic.Create(ApplicationNamespace, name));
    }

    internal static ApplicationId CreateForMsi(string productCode) => new ApplicationId(Deterministic.Create(ApplicationNamespace, $"msi:{productCode}"));

    internal static ApplicationId CreateForPwa(PwaApp pwaApp) => new ApplicationId(Deterministic.Create(ApplicationNamespace, $"pwa:{pwaApp.Id}:{pwaApp.Host}"));

    internal static ApplicationId CreateForMmcConsole(string consoleName) => new ApplicationId(Deterministic.Create(ApplicationNamespace, $"mmc:{consoleName}"));

    /// <summary>
    /// Only the platform is lowercased. The game id keeps its case, so different casing gives a
    /// different id.
    /// </summary>
    internal static ApplicationId CreateForLauncherManaged(string platform, string gameId) =>
        new ApplicationId(Deterministic.Create(ApplicationNamespace, $"launcher:{platform.ToLowerInvariant()}:{gameId}"));

    internal static ApplicationId CreateForShortcut(string targetPath, string arguments)
    {
        // The whole string is lowercased, so the same target differing only in case gives the same
        // id. Empty or whitespace arguments give the same id as having no arguments.
        var normalizedTarget = string.IsNullOrWhiteSpace(arguments) ? targetPath : $"{targetPath}|{arguments}";
        return new ApplicationId(Deterministic.Create(ApplicationNamespace, $"shortcut:{normalizedTarget.ToLowerInvariant()}"));
    }

    public override string ToString() => Guid.ToString();

    public override bool Equals(object? obj) => obj is ApplicationId id && Guid == id.Guid;

    public override int GetHashCode() => Guid.GetHashCode();

    public static bool operator ==(ApplicationId left, ApplicationId right) => left.Equals(right);

    public static bool operator !=(ApplicationId left, ApplicationId right) => !(left == right);
}
