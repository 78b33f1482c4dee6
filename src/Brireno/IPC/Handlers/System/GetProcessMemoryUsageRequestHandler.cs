/*
 * Reports how much memory the current process and its child processes use, grouped by role. One
 * WMI Win32_Process query builds a map from pid to entry and lists of child pids for each parent
 * pid. A breadth-first walk from the current pid then links each entry to its children. Handle
 * reports the root's own working set as "executable" and, for each direct child with a known name,
 * the working set of that child's whole subtree. The reply is null when the current pid isn't in
 * the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Management;
using System.Threading.Tasks;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
[SuppressMessage(category: "Microsoft.Reliability", checkId: "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Elements are disposed in a using block.")]
internal class GetProcessMemoryUsageRequestHandler : IGetProcessMemoryUsageRequestHandler<GetProcessMemoryUsageRequestHandler.Output>
{
    public static Task<Output?> Handle(Source source)
    {
        var rootProcessEntry = CollectProcessTree();

        if (rootProcessEntry is null)
        {
            return Task.FromResult<Output?>(null);
        }

        // The total adds unrounded values and is rounded once at the end, so it can differ
        // slightly from the sum of the rounded per-role figures.
        var totalWorkingSet = rootProcessEntry.WorkingSetMB;

        List<ProcessInfo> processes =
        [
            new(Role: "executable", Footprint: RoundToTwoDecimalPlaces(rootProcessEntry.WorkingSetMB))
        ];

        // Only direct children of the root are listed. Deeper processes count through their
        // ancestor's subtree total. For example, a 100 MB root with a 40 MB node.exe child that
        // has its own 10 MB child gives backend 50 and total 150.
        foreach (var childProcessEntry in rootProcessEntry.Children)
        {
            var role = childProcessEntry.Role;
            // A child with an unrecognised name is skipped along with its whole subtree, so it
            // adds nothing to the total.
            if (role is not null)
            {
                totalWorkingSet += childProcessEntry.TotalWorkingSetMB;
                processes.Add(new(Role: role, Footprint: RoundToTwoDecimalPlaces(childProcessEntry.TotalWorkingSetMB)));
            }
        }

        var output = new GetProcessMemoryUsageRequestHandler.Output(
            TotalFootprint: RoundToTwoDecimalPlaces(totalWorkingSet),
            Processes: processes
        );

        return Task.FromResult<Output?>(output);
    }

    private static ProcessEntry? CollectProcessTree()
    {
        var processEntriesWithPid = new Dictionary<int, ProcessEntry>();
        var childPidsByParentPid = new Dictionary<int, List<int>>();

        using var searcher = new ManagementObjectSearcher("SELECT ProcessId, ParentProcessId, Name, WorkingSetSize FROM Win32_Process");
        using var managementObjects = searcher.Get();

        foreach (var managementObject in managementObjects.Cast<ManagementObject>())
        {
            // Each ManagementObject is disposed as soon as its four properties are read. The
            // SuppressMessage on the class depends on this.
            using (managementObject)
            {
                var processId = Convert.ToInt32(managementObject["ProcessId"]);
                var parentProcessId = Convert.ToInt32(managementObject["ParentProcessId"]);
                var name = Convert.ToString(managementObject["Name"]) ?? string.Empty;
                var wsBytes = Convert.ToUInt64(managementObject["WorkingSetSize"] ?? 0UL);

                var entry = new ProcessEntry(ProcessId: processId, ParentProcessId: parentProcessId, Name: name, WorkingSetMB: BytesToMB(wsBytes), Children: []);

                // Entries are indexed by pid so the walk below can turn child pids back into
                // entries.
                processEntriesWithPid[processId] = entry;

                // A child list is created even for parent pids that aren't in the snapshot. Only
                // lists reached from the root are read later.
                if (!childPidsByParentPid.TryGetValue(parentProcessId, out var childPids))
                {
                    childPids = [];
                    childPidsByParentPid[parentProcessId] = childPids;
                }
                childPids.Add(processId);
            }
        }

        // The current process is the root of the tree. If it is missing, Handle returns a null
        // reply.
        if (!processEntriesWithPid.TryGetValue(Environment.ProcessId, out var rootProcessEntry))
        {
            return null;
        }

        var queue = new Queue<ProcessEntry>();
        queue.Enqueue(rootProcessEntry);

        // Breadth-first walk. The Children list of each record is filled in place, and child pids
        // with no entry are skipped.
        while (queue.Count > 0)
        {
            var currentEntry = queue.Dequeue();
            if (childPidsByParentPid.TryGetValue(currentEntry.ProcessId, out var childPids))
            {
                foreach (var childPid in childPids)
                {
                    if (processEntriesWithPid.TryGetValue(childPid, out var childProcessEntry))
                    {
                        currentEntry.Children.Add(childProcessEntry);
                        queue.Enqueue(childProcessEntry);
                    }
                }
            }
        }

        return rootProcessEntry;
    }

    /// <summary>
    /// AwayFromZero rounds exact midpoints upward in size instead of to the nearest even digit.
    /// </summary>
    private static double RoundToTwoDecimalPlaces(double value) => Math.Round(value, 2, MidpointRounding.AwayFromZero);

    /// <summary>
    /// For example, 52428800 bytes gives 50.0 MB.
    /// </summary>
    private static double BytesToMB(ulong bytes) => bytes / 1024.0 / 1024.0;

    internal sealed record ProcessInfo(string Role, double Footprint);

    internal sealed record Output(double TotalFootprint, IReadOnlyList<ProcessInfo> Processes);

    private sealed record ProcessEntry(int ProcessId, int ParentProcessId, string Name, double WorkingSetMB, List<ProcessEntry> Children)
    {
        /// <summary>
        /// Recursive sum of this entry and all of its descendants.
        /// </summary>
        internal double TotalWorkingSetMB => WorkingSetMB + Children.Sum(c => c.TotalWorkingSetMB);

        internal string? Role
        {
            get
            {
                // The match ignores case through ToLowerInvariant. Names not listed give null,
                // which Handle treats as "skip".
                return Name.ToLowerInvariant() switch
                {
                    "node.exe" => ProcessRole.Backend,
                    "brireno.uiaccess.exe" => ProcessRole.UiAccess,
                    "brireno.exe" => ProcessRole.Executable,
                    "msedgewebview2.exe" => ProcessRole.WebView,
                    _ => null
                };
            }
        }
    }

    private static class ProcessRole
    {
        internal const string Executable = "executable";
        internal const string Backend = "backend";
        internal const string UiAccess = "ui-access";
        internal static string WebView = "webview";
    }
}
