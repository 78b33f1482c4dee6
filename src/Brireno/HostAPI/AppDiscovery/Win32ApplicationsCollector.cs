/*
 * Fills the repository with MSI-installed desktop programs found in the registry's Uninstall keys.
 * Collect scans the machine and user hives in parallel. Each hive scans its native and 32-bit
 * Uninstall paths in parallel, and each path processes its subkeys in parallel, so Repository.Add
 * is called from several threads at once. A subkey yields an entry only when it has a display
 * name, an install location and a WindowsInstaller value; the executable is then picked from that
 * folder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.Win32;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

[Experimental("Experimental0001")]
internal class Win32ApplicationsCollector : IApplicationsCollector
{
    private static readonly string[] uninstallRegistryKeys =
    [
        @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
        @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
    ];

    /// <summary>
    /// Shared by every parallel worker; only Add is called on it.
    /// </summary>
    private Repository repository;

    public Win32ApplicationsCollector(Repository repository)
    {
        this.repository = repository;
    }

    public void Collect()
    {
        Parallel.Invoke(
            () => this.CollectFromRegistryHive(Registry.LocalMachine),
            () => this.CollectFromRegistryHive(Registry.CurrentUser)
        );
    }

    private void CollectFromRegistryHive(RegistryKey rootKey)
    {
        Parallel.ForEach(uninstallRegistryKeys, 
             uninstallKeyPath => this.CollectFromRegistryKey(rootKey, uninstallKeyPath));
    }

    private void CollectFromRegistryKey(RegistryKey rootKey, string uninstallKeyPath)
    {
        using var uninstallRegistryKey = rootKey.OpenSubKey(uninstallKeyPath);
        // A hive lacking this path is logged and skipped, while the other path and hive still run.
        if (uninstallRegistryKey == null)
        {
            Log.Debug("Uninstall registry key not found: {UninstallKeyPath}", uninstallKeyPath);
            return;
        }

        // Collect MSI Installed Software with Parallel
        Parallel.ForEach(uninstallRegistryKey.GetSubKeyNames(), applicationKeyName =>
        {
            try
            {
                var collected = CollectApplication(uninstallRegistryKey, applicationKeyName);
                if (collected != null)
                {
                    repository.Add(collected);
                }
                else
                {
                    Log.Verbose("Failed to collect application: {ApplicationKeyName}", applicationKeyName);
                }
            }
            catch (Exception ex)
            {
                // A bad subkey is logged and skipped without stopping the other workers.
                Log.Debug(ex, "Error processing MSI package: {ApplicationKeyName}", applicationKeyName);
            }
        });
    }

    [CanBeNull]
    private static CollectedWin32 CollectApplication(RegistryKey uninstallRegistryKey, string applicationKeyName)
    {
        using var applicationRegistryKey = uninstallRegistryKey.OpenSubKey(applicationKeyName);
        string? displayName = applicationRegistryKey?.GetValue("DisplayName") as string;
        string? installLocation = applicationRegistryKey?.GetValue("InstallLocation") as string;
        // The WindowsInstaller value only needs to exist. When it does, the subkey name itself is
        // used as the product code, which later becomes the application id.
        string? windowsInstaller = applicationRegistryKey?.GetValue("WindowsInstaller") != null ? applicationKeyName : null; // apparently applicationKeyName is a "product code"
        // A subkey that failed to open leaves all three values null and ends here.
        if (string.IsNullOrWhiteSpace(displayName) || string.IsNullOrWhiteSpace(installLocation) || string.IsNullOrWhiteSpace(windowsInstaller))
        {
            Log.Verbose("Required MSI information missing for application: {ApplicationKeyName}", applicationKeyName);
            return null;
        }
        return FindApplicationInDirectory(displayName, installLocation, windowsInstaller);
    }

    [CanBeNull]
    private static CollectedWin32 FindApplicationInDirectory(string displayName, string directory, string productCode)
    {
        if (string.IsNullOrWhiteSpace(directory) || !Directory.Exists(directory))
        {
            Log.Verbose("Directory does not exist or is empty: {Directory}", directory);
            return null;
        }

        // With recursion on and MaxRecursionDepth set to 1, the search covers the install folder
        // and its direct subfolders and skips inaccessible ones.
        try
        {
            // Find all possible executables in this or subdirectories (max depth: 1)
            string[] exePaths = Directory.GetFiles(directory, "*.exe", new EnumerationOptions()
            {
                IgnoreInaccessible = true,
                MatchCasing = MatchCasing.CaseInsensitive,
                MaxRecursionDepth = 1,
                RecurseSubdirectories = true
            });

            // Prefilter executables with icons
            var allPossibleExes = exePaths
                .Select(path => new
                {
                    Path = path,
                    Size = new FileInfo(path).Length,
                    IconData = PngIconExtractor.FromBinary(path),
                })
                .Where(exe => exe.IconData != null)
                .ToList();

            // Example: a.exe (2 MB) and c.exe (5 MB) both have icons and b.exe (10 MB) has none.
            // b.exe is dropped above, and c.exe is chosen below as the largest; equal sizes keep
            // enumeration order.
            if (allPossibleExes.Count == 0)
            {
                Log.Verbose("No executables with icons found for application: {DisplayName}", displayName);
                return null;
            }

            // Use the biggest executable file likely to contain the application icon
            var best = allPossibleExes
                .OrderByDescending(exe => exe.Size)
                .First();

            Log.Verbose("Selected executable for {DisplayName}: {Path} (Size: {Size} bytes)",
                displayName, best.Path, best.Size);

            // The id is built from the product code, not from the chosen executable's path.
            return new CollectedWin32(
                displayName,
                best.Path,
                ApplicationId.CreateForMsi(productCode),
                ApplicationKind.Application, null
            );
        }
        catch (Exception ex)
        {
            // An IO or extraction error drops just this application.
            Log.Debug(ex, "Error finding application in directory: {Directory}", directory);
            return null;
        }
    }
}
