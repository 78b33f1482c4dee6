/*
 * Keeps an in-memory index of discovered applications, looked up by application id, by absolute
 * executable path and, for shortcut-based entries, by shortcut path. Three structures must stay in
 * step: the id dictionary, PathsStore (executable path to a ranked set of apps) and ShortcutsStore
 * (id to a ranked set of shortcuts, plus shortcut path to shortcut). When several shortcuts share
 * one id, the id dictionary holds only the first-ranked one, the primary, and the mutators report
 * when that primary changes. Every member except UnsafeApplications takes the reader-writer lock
 * and then calls a WithoutLock helper, so compound operations such as Replace and UpdateShortcut
 * run as one locked step.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Serilog;
using System;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Locked methods never call each other, only the WithoutLock helpers. ReaderWriterLockSlim uses
/// its default no-recursion policy here, so re-entering the lock on the same thread would throw.
/// </summary>
internal class Repository {
    /// <summary>
    /// Result of dropping one shortcut: the id it belonged to, that id's primary shortcut
    /// afterwards (null when none are left and the id was removed), and whether the primary
    /// changed.
    /// </summary>
    internal record RemoveShortcutResult(ApplicationId AppId, CollectedApplication? PrimaryShortcut, bool Changed);

    /// <summary>
    /// DeletedAppId is set when a shortcut path moved to a new id and the old id lost its last
    /// shortcut. ChangedPrimaryShortcut is the new or updated primary, or null when the primary did
    /// not change.
    /// </summary>
    internal record UpdateShortcutResult(ApplicationId? DeletedAppId, CollectedApplication? ChangedPrimaryShortcut);

    /// <summary>
    /// Holds one entry per id, which for shortcuts is the primary. It is not readonly because Swap
    /// replaces it with a copy.
    /// </summary>
    private Dictionary<ApplicationId, CollectedApplication> applicationsById = new();

    private readonly PathsStore pathsStore = new();
    private readonly ShortcutsStore shortcutsStore = new();

    private readonly ReaderWriterLockSlim lockSlim = new();

    /// <summary>
    /// A live view of the dictionary values, read without the lock. GetSnapshot instead copies them
    /// into a new list under a read lock.
    /// </summary>
    internal System.Collections.Generic.IEnumerable<CollectedApplication> UnsafeApplications => applicationsById.Values;

    internal List<CollectedApplication> GetSnapshot() {
        lockSlim.EnterReadLock();
        try {
            return applicationsById.Values.ToList();
        } finally {
            lockSlim.ExitReadLock();
        }
    }

    /// <summary>
    /// The predicate runs while the read lock is held, so calling a writing method of this
    /// repository from inside it would throw.
    /// </summary>
    internal List<CollectedApplication> GetSnapshot(Func<CollectedApplication, bool> predicate) {
        lockSlim.EnterReadLock();
        try {
            return applicationsById.Values
                .Where(predicate)
                .ToList();
        } finally {
            lockSlim.ExitReadLock();
        }
    }

    /// <summary>
    /// Returns the app when it became the entry for its id. Returns null when it is a shortcut that
    /// did not displace its id's current primary.
    /// </summary>
    internal CollectedApplication? Add(CollectedApplication app) {
        lockSlim.EnterWriteLock();
        try {
            return AddWithoutLock(app);
        } finally {
            lockSlim.ExitWriteLock();
        }
    }

    /// <summary>
    /// Removes whatever holds the id, including all of its shortcuts, then adds app. Both steps
    /// happen under one write lock, so no reader sees the id missing in between. If the id is
    /// absent, the removal only logs a warning.
    /// </summary>
    internal CollectedApplication? Replace(CollectedApplication app) {
        lockSlim.EnterWriteLock();
        try {
            RemoveByIdWithoutLock(app.Id);
            return AddWithoutLock(app);
        } finally {
            lockSlim.ExitWriteLock();
        }
    }

    internal void RemoveById(ApplicationId appId) {
        lockSlim.EnterWriteLock();
        try {
            RemoveByIdWithoutLock(appId);
        } finally {
            lockSlim.ExitWriteLock();
        }
    }

    /// <summary>
    /// Matching is case-insensitive and covers only MSIX entries. The returned list holds every
    /// removed id and is empty when nothing matched.
    /// </summary>
    internal List<ApplicationId> RemoveByPackageFamilyName(string packageFamilyName) {
        lockSlim.EnterWriteLock();
        try {
            // The ids are materialized with ToList before any removal, because changing the
            // dictionary while enumerating it would throw.
            var appIds = applicationsById
                .Where(kvp => kvp.Value is CollectedMsix msix &&
                              msix.FamilyName.Equals(packageFamilyName, StringComparison.OrdinalIgnoreCase))
                .Select(kvp => kvp.Key)
                .ToList();

            var removed = new List<ApplicationId>();
            foreach (var appId in appIds) {
                RemoveByIdWithoutLock(appId);
                removed.Add(appId);
            }

            return removed;
        } finally {
            lockSlim.ExitWriteLock();
        }
    }

    internal bool TryGetById(ApplicationId appId, [MaybeNullWhen(false)] out CollectedApplication app) {
        lockSlim.EnterReadLock();
        try {
            return applicationsById.TryGetValue(appId, out app);
        } finally {
            lockSlim.ExitReadLock();
        }
    }

    /// <summary>
    /// Returns the top-ranked app for the executable path, chosen by ApplicationPathComparer; the
    /// path is matched case-insensitively.
    /// </summary>
    internal bool TryGetByPath(string path, [MaybeNullWhen(false)] out CollectedApplication app) {
        lockSlim.EnterReadLock();
        try {
            return pathsStore.TryGet(path, out app);
        } finally {
            lockSlim.ExitReadLock();
        }
    }

    /// <summary>
    /// Only this repository changes: it receives copies of other's dictionaries, and other keeps
    /// its contents. The outer dictionaries are new, but the SortedSet values inside them are the
    /// same instances that other holds.
    /// </summary>
    internal void Swap(Repository other) {
        // Without this check the thread would hold a write lock and then request a read lock on
        // the same non-recursive lock, which throws.
        if (this == other) return;

        // This repository is locked for writing and other only for reading, so other's readers can
        // continue while the copy is taken.
        lockSlim.EnterWriteLock();
        other.lockSlim.EnterReadLock();
        try {
            applicationsById = new Dictionary<ApplicationId, CollectedApplication>(other.applicationsById, other.applicationsById.Comparer);
            pathsStore.Swap(other.pathsStore);
            shortcutsStore.Swap(other.shortcutsStore);
        } finally {
            lockSlim.ExitWriteLock();
            other.lockSlim.ExitReadLock();
        }
    }

    internal RemoveShortcutResult? RemoveShortcut(string shortcutPath) {
        lockSlim.EnterWriteLock();
        try {
            return RemoveShortcutWithoutLock(shortcutPath);
        } finally {
            lockSlim.ExitWriteLock();
        }
    }

    internal CollectedLink? RenameShortcut(string fromPath, CollectedLink toApp) {
        lockSlim.EnterWriteLock();
        try {
            return RenameShortcutWithoutLock(fromPath, toApp);
        } finally {
            lockSlim.ExitWriteLock();
        }
    }

    /// <summary>
    /// Handles a shortcut file whose contents changed. Example: a path that pointed at id A now
    /// resolves to id B. The old link is removed and the new one added, and A is reported as
    /// deleted only if no other shortcut of A remains.
    /// </summary>
    internal UpdateShortcutResult UpdateShortcut(CollectedLink app) {
        lockSlim.EnterWriteLock();
        try {
            if (shortcutsStore.TryGet(app.ShortcutPath, out var existingApp)) {
                // When the id is unchanged, the stored link at this path is replaced in place
                // through the rename helper, with fromPath equal to the new path.
                if (app.Id == existingApp.Id) {
                    return new UpdateShortcutResult(null, RenameShortcutWithoutLock(app.ShortcutPath, app));
                }
                var removeResult = RemoveShortcutWithoutLock(app.ShortcutPath);
                var added = AddWithoutLock(app);
                // A null removeResult is treated the same as having no remaining primary, so the
                // old id is reported as deleted.
                ApplicationId? deletedAppId = removeResult?.PrimaryShortcut != null ? null : existingApp.Id;

                return new UpdateShortcutResult(deletedAppId, added);
            } else {
                // An untracked path is logged and then handled as a plain add.
                Log.Logger.ErrorWithoutSentry("Inconsistency detected for {AppName} and {AppId}", app.DisplayName, app.Id);
                return new UpdateShortcutResult(null, AddWithoutLock(app));
            }
        } finally {
            lockSlim.ExitWriteLock();
        }
    }

    /// <summary>
    /// Every app goes into the path index, including a shortcut that does not become its id's
    /// primary.
    /// </summary>
    private CollectedApplication? AddWithoutLock(CollectedApplication app) {
        pathsStore.Add(app);

        // addShortcutResult is null only for apps that are not shortcuts.
        var addShortcutResult = app is CollectedLink collectedLink ? shortcutsStore.Add(collectedLink) : null;
        if (addShortcutResult is null) {
            // TryAdd keeps the entry already stored for a duplicate id. The duplicate is only
            // logged, yet it is still returned.
            if (!applicationsById.TryAdd(app.Id, app)) {
                var existingApp = applicationsById[app.Id];
                Log.Warning("Duplicate application ID {Id} found. Existing: {ExistingApp}, New: {NewApp}",
                    app.Id,
                    existingApp.DisplayName,
                    app.DisplayName);
            }
            return app;
        } else if (addShortcutResult.Changed) {
            applicationsById[app.Id] = app;
            return app;
        } else {
            // The shortcut is stored under its id but ranks below the primary, so the id
            // dictionary is left unchanged.
            return null;
        }
    }

    /// <summary>
    /// Drops the id from all three structures, including every shortcut recorded for it. The stored
    /// app's executable path selects the path set to remove from.
    /// </summary>
    private void RemoveByIdWithoutLock(ApplicationId appId) {
        if (applicationsById.TryGetValue(appId, out var app)) {
            applicationsById.Remove(appId);
            shortcutsStore.Remove(appId);
            pathsStore.Remove(app);
        } else {
            Log.Warning("Attempting to remove app which doesn't exist {AppId}", appId);
        }
    }

    /// <summary>
    /// The id entry is updated only when the rename changed the primary. Otherwise the renamed link
    /// lives only in ShortcutsStore and null is returned.
    /// </summary>
    private CollectedLink? RenameShortcutWithoutLock(string fromPath, CollectedLink toApp) {
        var renamed = shortcutsStore.Rename(fromPath, toApp);
        if (renamed is not null) {
            applicationsById[renamed.Id] = renamed;
        }
        return renamed;
    }

    /// <summary>
    /// Returns null when the path is not a known shortcut.
    /// </summary>
    private RemoveShortcutResult? RemoveShortcutWithoutLock(string shortcutPath) {
        var removeChanges = shortcutsStore.Remove(shortcutPath, out var appId);
        if (appId is not null) {
            // No shortcut remains for the id, so the id itself and its path entry are removed.
            if (removeChanges.PrimaryShortcut == null) {
                if (applicationsById.Remove(appId.Value, out var removedApp)) {
                    pathsStore.Remove(removedApp);
                } else {
                    Log.Error("Inconsistency detected for {ShortcutPath} and {AppId}", shortcutPath, appId);
                }
            } else if (removeChanges.Changed) {
                applicationsById[removeChanges.PrimaryShortcut.Id] = removeChanges.PrimaryShortcut;
            }
            return new RemoveShortcutResult(appId.Value, removeChanges.PrimaryShortcut, removeChanges.Changed);
        }
        return null;
    }

    private class PathsStore {
        private Dictionary<string, SortedSet<CollectedApplication>> applicationsSetByPaths = new(StringComparer.OrdinalIgnoreCase);

        internal void Add(CollectedApplication app) {
            if (app.AbsoluteExecutablePath is null) {
                return;
            }

            if (applicationsSetByPaths.TryGetValue(app.AbsoluteExecutablePath, out var appSet)) {
                appSet.Add(app);
            } else {
                applicationsSetByPaths.Add(app.AbsoluteExecutablePath,
                    new SortedSet<CollectedApplication>(new ApplicationPathComparer()) { app });
            }
        }

        // Because ApplicationPathComparer always returns zero if the IDs are equal, app here can be a different one with the same ID
        internal void Remove(CollectedApplication app) {
            if (app.AbsoluteExecutablePath is null) {
                return;
            }

            if (applicationsSetByPaths.TryGetValue(app.AbsoluteExecutablePath, out var appSet)) {
                appSet.Remove(app);
            }
        }

        internal bool TryGet(string execPath, [MaybeNullWhen(false)] out CollectedApplication app) {
            if (applicationsSetByPaths.TryGetValue(execPath, out var appSet)) {
                // A set emptied by removals keeps its key, so FirstOrDefault can return null, and
                // TryGet then returns false.
                app = appSet.FirstOrDefault();
                return app != null;
            } else {
                app = null;
                return false;
            }
        }

        internal void Swap(PathsStore other) {
            applicationsSetByPaths = new Dictionary<string, SortedSet<CollectedApplication>>(other.applicationsSetByPaths,
                other.applicationsSetByPaths.Comparer);
        }

        // https://learn.microsoft.com/en-us/windows/win32/msi/component-rule-2
        // > - It is an advertised shortcut.
        // > - It references a file in the directory.
        // > - The component is the KeyPath for the directory.
        private class ApplicationPathComparer : IComparer<CollectedApplication> {
            /// <summary>
            /// Ranking: equal ids compare equal, so a set holds at most one app per id. Null sorts
            /// last, and MSIX entries come before all others. After that, shorter display names
            /// come first, then DisplayName.CompareTo decides. Example: for two non-MSIX apps,
            /// "Notepad" versus "Notepad++" gives lengths 7 and 9, so the result is -2 and
            /// "Notepad" ranks first.
            /// </summary>
            public int Compare(CollectedApplication? x, CollectedApplication? y) {
                if (x?.Id == y?.Id)
                    return 0;

                if (x is null || (y is CollectedMsix && x is not CollectedMsix))
                    return 1;

                if (y is null || (x is CollectedMsix && y is not CollectedMsix))
                    return -1;

                if (x.DisplayName.Length != y.DisplayName.Length) {
                    return x.DisplayName.Length - y.DisplayName.Length;
                }

                return x.DisplayName.CompareTo(y.DisplayName);
            }
        }
    }

    /// <summary>
    /// Tracks shortcuts in two ways: each id maps to its shortcuts ranked by ShortcutPathComparer,
    /// whose first element is the primary, and each shortcut path maps case-insensitively to its
    /// link.
    /// </summary>
    private class ShortcutsStore {
        private Dictionary<ApplicationId, SortedSet<CollectedLink>> applicationsById = new();
        private Dictionary<string, CollectedLink> applicationIdsByShortcut = new(StringComparer.OrdinalIgnoreCase);

        internal sealed record ChangeResult(CollectedLink? PrimaryShortcut, bool Changed) {
            internal CollectedLink? ApplicationIfChanged => Changed ? PrimaryShortcut : null;
        }

        internal ChangeResult Add(CollectedLink collectedLink) {
            // TryAdd leaves an existing link for the same path in place.
            applicationIdsByShortcut.TryAdd(collectedLink.ShortcutPath, collectedLink);

            // A set can still be present but empty after its last shortcut was removed. Adding to
            // it then reports the new link as a changed primary, since the first element goes from
            // null to the link.
            if (applicationsById.TryGetValue(collectedLink.Id, out var collectedLinks)) {
                return ChangeResultAfter(collectedLinks, () => collectedLinks.Add(collectedLink));
            } else {
                applicationsById.Add(collectedLink.Id, new SortedSet<CollectedLink>(new ShortcutPathComparer()) { collectedLink });
                return new ChangeResult(collectedLink, true);
            }
        }

        /// <summary>
        /// Removes the id's set and the path entry of every shortcut in it.
        /// </summary>
        internal void Remove(ApplicationId appId) {
            if (applicationsById.Remove(appId, out var collectedLinks)) {
                foreach (var collectedLink in collectedLinks) {
                    applicationIdsByShortcut.Remove(collectedLink.ShortcutPath);
                }
            }
        }

        /// <summary>
        /// appId is the removed link's id. It is null when the path was unknown or the id had no
        /// set. A null PrimaryShortcut in the result means the id has no shortcuts left.
        /// </summary>
        internal ChangeResult Remove(string shortcut, out ApplicationId? appId) {
            if (applicationIdsByShortcut.Remove(shortcut, out var collectedLink)) {
                appId = collectedLink.Id;

                if (applicationsById.TryGetValue(collectedLink.Id, out var collectedLinks)) {
                    return ChangeResultAfter(collectedLinks, () => collectedLinks.Remove(collectedLink));
                } else {
                    Log.Error("Inconsistency detected for {Path} and {AppId}", shortcut, collectedLink.Id);
                }
            }
            appId = null;
            return new ChangeResult(null, false);
        }

        /// <summary>
        /// Replaces the old link with the new one inside the set of the old link's id. Returns the
        /// primary only if it changed, and returns null when fromPath is unknown.
        /// </summary>
        internal CollectedLink? Rename(string fromPath, CollectedLink toCollectedLink) {
            if (applicationIdsByShortcut.Remove(fromPath, out var fromCollectedLink)) {
                applicationIdsByShortcut.TryAdd(toCollectedLink.ShortcutPath, toCollectedLink);

                if (applicationsById.TryGetValue(fromCollectedLink.Id, out var collectedLinks)) {
                    return ChangeResultAfter(collectedLinks, () => {
                        collectedLinks.Remove(fromCollectedLink);
                        collectedLinks.Add(toCollectedLink);
                    }).ApplicationIfChanged;
                } else {
                    Log.Error("Inconsistency detected for {Path} and {AppId}", fromPath, fromCollectedLink.Id);
                }
            }
            return null;
        }

        internal bool TryGet(string shortcut, [MaybeNullWhen(false)] out CollectedLink collectedLink) {
            return applicationIdsByShortcut.TryGetValue(shortcut, out collectedLink);
        }

        internal void Swap(ShortcutsStore other) {
            applicationsById = new Dictionary<ApplicationId, SortedSet<CollectedLink>>(other.applicationsById, other.applicationsById.Comparer);
            applicationIdsByShortcut = new Dictionary<string, CollectedLink>(other.applicationIdsByShortcut, other.applicationIdsByShortcut.Comparer);
        }

        /// <summary>
        /// Reads the set's first element before and after the operation; Changed is the result of
        /// comparing the two with !=.
        /// </summary>
        private static ChangeResult ChangeResultAfter(SortedSet<CollectedLink> collectedLinks, Action operation) {
            var primaryBefore = collectedLinks.FirstOrDefault();
            operation();
            var primaryAfter = collectedLinks.FirstOrDefault();
            return new ChangeResult(primaryAfter, primaryBefore != primaryAfter);
        }

        // https://learn.microsoft.com/en-us/windows/win32/msi/component-rule-5
        // > The first folder in the above list that is valid and set on the machine (including non-standard SIDs
        // > or non-existent CSIDL IDs) is selected for the advertised shortcut.
        private class ShortcutPathComparer : IComparer<CollectedLink?> {
            /// <summary>
            /// Priority order: the user's desktop, the common desktop, the user's Start Menu, then
            /// the common Start Menu.
            /// </summary>
            private static readonly string[] PathsSortedByPriority = {
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory),
                Environment.GetFolderPath(Environment.SpecialFolder.StartMenu),
                Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu),
            };

            /// <summary>
            /// For each folder in order, a path under it outranks a path that is not. If both paths
            /// are under the same folder, or neither is under any, the shorter path wins, then
            /// case-insensitive ordinal text decides. Example: Desktop\App.lnk against Start
            /// Menu\Programs\App.lnk returns -1 at the first folder. For non-null links, 0 comes
            /// only from paths equal when case is ignored, so a set keeps one link per path.
            /// </summary>
            public int Compare(CollectedLink? x, CollectedLink? y) {
                if (x is null && y is null) return 0;
                if (x is null) return 1;
                if (y is null) return -1;

                foreach (var path in PathsSortedByPriority) {
                    bool xStartsWith = x.ShortcutPath.StartsWith(path, StringComparison.OrdinalIgnoreCase);
                    bool yStartsWith = y.ShortcutPath.StartsWith(path, StringComparison.OrdinalIgnoreCase);

                    if (xStartsWith && yStartsWith) {
                        break; // If both start with the same special path, fall back to length or string comparison
                    } else if (xStartsWith) {
                        return -1; // X is in a higher priority folder, so it should come first
                    } else if (yStartsWith) {
                        return 1; // Y is in a higher priority folder, so it should come first
                    }
                }

                if (x.ShortcutPath.Length != y.ShortcutPath.Length) {
                    return x.ShortcutPath.Length - y.ShortcutPath.Length;
                }

                return string.Compare(x.ShortcutPath, y.ShortcutPath, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
