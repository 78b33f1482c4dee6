/*
 * Builds a searchable list of Control Panel applets from the registry and serves their icons and
 * launch commands to the web view. DiscoverAndPopulateIndex reads the registry through
 * GetCplItems, stores the items in CplItems keyed by CLSID, and hands entries built by
 * ConvertToIndexEntries to the Indexer. TryObtainImageResourceAsync later searches that same
 * CplItems, so icons are only found after discovery has run. Provider registers this class, the
 * system preferences provider and the app discovery icon provider with the web view resource
 * handler, and Discover runs the three discoveries together on a background task before signalling
 * completion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.Win32;
using Brireno.IPC;
using static Brireno.IPC.Client;
using Serilog;
using Windows.Win32.Foundation;
using CsBindgen;

namespace Brireno.HostAPI;

/// <summary>
/// Represents ControlPanelItem entity returned from Registry
/// 
/// Useful for launching corresponding Control panel applets
/// </summary>
/// <param name="ClsId"> type id for COM registered class </param>
/// <param name="DisplayName">Friendly name</param>
internal record struct ControlPanelItem(string ClsId, string DisplayName, string Command, string Category, string IconPath);

internal class ControlPanelItemsDiscovery : IWebView2ResourceProvider
{
    /// <summary>
    /// Three places use this prefix: the index paths built in ConvertToIndexEntries, the path match
    /// in TryObtainImageResourceAsync and ResourcePrefix. Changing it changes all three together.
    /// </summary>
    private const string IndexPathPrefix = "/ControlPanel/";

    /// <summary>
    /// Category names become the middle segment of each index path. GetCplItems files any CLSID
    /// missing from this table under "General".
    /// </summary>
    static readonly Dictionary<string, string> _clsidToCategory = new()
    {
        ["{78CB147A-98EA-4AA6-B0DF-C8681F69341C}"] = "System and Security",      // CPL_ACTIONCENTER
        ["{BB06C0E4-D293-4f75-8A90-CB05B6477EEE}"] = "System",                   // CPL_SYSTEM
        ["{ED7BA470-8E54-465E-825C-99712043E01C}"] = "System and Security",      // CPL_UPDATE
        ["{D20EA4E1-3957-11d2-A40B-0C5020524153}"] = "System and Security",      // CPL_ADMINTOOLS
        ["{36EEF7DB-88AD-4E81-AD49-0E313F0C35F8}"] = "System and Security",      // CPL_BITLOCKER
        ["{4026492F-2F69-46B8-B9BF-5654FC07E423}"] = "System and Security",      // CPL_FIREWALL
        ["{7007ACC7-3202-11D1-AAD2-00805FC1270E}"] = "Network and Internet",    // CPL_NETCONNECT
        ["{8E908FC9-BECC-40f6-915B-F4CA0E70D03D}"] = "Network and Internet",    // CPL_NETWORKSANDSHARING
        ["{A8A91A66-3A7D-4424-8D24-04E180695C7A}"] = "Hardware and Sound",       // CPL_DEVICEMANAGER
        ["{F2DDFC82-8F12-4CDD-B7DC-D4FE1425AA4D}"] = "Hardware and Sound",       // CPL_AUDIO
        ["{E95A4861-D57A-4BE1-AD0F-35267E261739}"] = "Hardware and Sound",       // CPL_BLUETOOTH
        ["{7B81BE6A-CE2B-4676-A29E-EB907A5126C5}"] = "Programs",                 // CPL_PROGRAMSANDFEATURES
        ["{F3E7B0D3-5EEA-4B2E-AB74-2C6B46DACE79}"] = "Programs",                 // CPL_COLORMANAGEMENT
        ["{60632754-C523-4B62-B45C-4172DA012619}"] = "User Accounts",            // CPL_USERACCOUNTS
        ["{ED834ED6-4B5A-4BFE-8F11-A626DCB6A921}"] = "Appearance and Personalization", // CPL_PERSONALIZATION
        ["{D555645E-D4F8-4C29-A827-D93C859C4F2A}"] = "Appearance and Personalization", // CPL_POWEROPTIONS
        ["{E2E7934B-DCE5-43C4-9576-7FE4F75E7480}"] = "Clock and Region",         // CPL_REGIONANDLANG
        ["{62D8ED13-C9D0-4CE8-A914-47DD628FB1B0}"] = "Clock and Region",         // CPL_REGIONANDLANG
        ["{2559A1F3-21D7-11D4-BDAF-00C04F60B9F0}"] = "Ease of Access",           // CPL_SPEECH
    };

    internal static async Task DiscoverAndPopulateIndex()
    {
        var items = GetCplItems();
        // CplItems is replaced as a whole rather than merged, so items that left the registry also
        // drop out of icon lookups.
        CplItems = items.ToDictionary(x => x.ClsId);
        // The index receives one entry per item and an empty second collection.
        await Indexer.UpdateOrPrepopulate(ConvertToIndexEntries(items), []);
    }

    public static Dictionary<string, ControlPanelItem> CplItems { get; set; } = new();

    /// <summary>
    /// Returns only CLSIDs that are listed under the Explorer ControlPanel NameSpace key and also
    /// have a CLSID key under HKEY_CLASSES_ROOT with a string default value. A missing NameSpace
    /// key throws instead of giving an empty list.
    /// </summary>
    private static IList<ControlPanelItem> GetCplItems()
    {
        var result = new List<ControlPanelItem>();

        using var cplRoot = Registry.LocalMachine
                                    .OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\ControlPanel\NameSpace")
            ?? throw new Exception(@"Could not open registry key SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\ControlPanel\NameSpace");

        foreach (var clsid in cplRoot.GetSubKeyNames())
        {
            using var clsidKey = Registry.ClassesRoot.OpenSubKey($"CLSID\\{clsid}");
            if (clsidKey == null) continue;

            // Display name is the default value of the CLSID key
            var displayName = clsidKey.GetValue(string.Empty) as string;
            if (displayName == null) continue;

            // Icon path can be in DefaultIcon\(Default)
            string iconPath = null;
            // A missing DefaultIcon key leaves iconPath null, which TryObtainImageResourceAsync
            // treats as having no icon.
            using (var iconKey = clsidKey.OpenSubKey("DefaultIcon"))
            {
                if (iconKey != null)
                {
                    // default REG_SZ under DefaultIcon is "path,index"
                    iconPath = iconKey.GetValue(string.Empty) as string;
                }
            }

            _clsidToCategory.TryGetValue(clsid, out var category);

            result.Add(
                new ControlPanelItem(
                    ClsId: clsid,
                    DisplayName: displayName,
                    Command: $"shell:::{clsid}",   // maps to explorer.exe "shell:::{clsid}"
                    Category: category ?? "General",
                    IconPath: iconPath
                )
            );
        }

        return result;
    }

    private static Indexer.Entry[] ConvertToIndexEntries(
        IList<ControlPanelItem> items)
    {
        // The path is prefix, then category, then display name. For example, an unmapped item
        // named Sound becomes /ControlPanel/General/Sound. The remaining fields are the same fixed
        // values for every item.
        return items.Select(x => new Indexer.Entry(
            x.DisplayName,
            IndexPathPrefix + $"{x.Category}/{x.DisplayName}",
            null,
            Indexer.Entry.ContentType.Preference,
            0,
            0,
            false
            )).ToArray();
    }

    public string ResourcePrefix => IndexPathPrefix;

    public async Task<IWebView2ResourceProvider.Image> TryObtainImageResourceAsync(string imagePath, SIZE? size)
    {
        // The web view asks for the item's index path, so the item is found by that path.
        var cplItem = CplItems.Values.FirstOrDefault(x => IndexPathPrefix + $"{x.Category}/{x.DisplayName}" == imagePath);
        // A failed search yields the default struct, whose ClsId is null. If two items share a
        // category and display name, the first one found wins.
        if (cplItem.ClsId is null) return null;

        if (!string.IsNullOrEmpty(cplItem.IconPath))
        {
            // An icon path "lib.dll,3" gives file lib.dll and index 3. Without a comma the index
            // stays 0.
            var parts = cplItem.IconPath.Split(',');
            var iconPath = parts[0];
            int iconIndex = 0;
            if (parts.Length > 1)
            {
                iconIndex = Convert.ToInt32(parts[1]);
            }

            // Use PngIconExtractor 
            var iconBin = await App.Current.STACOMDispatcher.Invoke(() => Task.FromResult(
                PngIconExtractor.FromBinary(
                    iconPath,
                    null,
                    iconIndex
                )));

            // A null result from the extractor is logged and reported as no image rather than
            // thrown.
            if (iconBin == null)
            {
                Log.Verbose("Failed to extract icon from '{Path}'", cplItem.IconPath);
                return null;
            }

            return new IWebView2ResourceProvider.Image(iconBin, "image/png");
        }
        return null;
    }

    /// <summary>
    /// The path goes straight to ShellExecute with the open verb, so a Command value such as
    /// shell:::{clsid} opens that applet.
    /// </summary>
    public void ExecuteCommand(string path)
    {
        NativeMethods.ShellExecute(path, null, NativeMethods.ShellExecuteOp.open);
    }
}

/// <summary>
/// Owns the discovery services and wires their icon providers into the web view resource handler
/// when it is constructed.
/// </summary>
internal class Provider
{
    internal readonly Brireno.HostAPI.AppDiscovery.Service AppDiscoveryService;
	internal readonly SystemPreferencesDiscovery SystemPreferencesDiscoveryService = new();
    internal readonly ControlPanelItemsDiscovery _controlPanelDiscoveryService = new();

    internal Provider(WebView2ResourceHandler webViewCustomResourceHandler, bool enableDiagnosticMode = false)
	{
		AppDiscoveryService = new Brireno.HostAPI.AppDiscovery.Service(enableDiagnosticMode);
		webViewCustomResourceHandler.AddResourceProvider(AppDiscoveryService.MakeIconImageProvider());
		webViewCustomResourceHandler.AddResourceProvider(SystemPreferencesDiscoveryService);
		webViewCustomResourceHandler.AddResourceProvider(_controlPanelDiscoveryService);
	}

	internal void Discover()
	{
        // IMPORTANT: do not do this by directly awaiting tasks below
        // as it can silently fail at scheduling disk IO work even if each method has been wrapped
        // with ConfigureAwait(false)!!!
        _ = Task.Run(async () =>
        {
            // All three discoveries start at once and run concurrently. WhenAll rethrows if any of
            // them fails, which skips the completion signal and logs a fatal error instead.
            List<Task> discoveryTasks =
                [
                    SystemPreferencesDiscovery.DiscoverAndPopulateIndex(),
                    ControlPanelItemsDiscovery.DiscoverAndPopulateIndex(),
                    AppDiscoveryService.Discover(),
                ];

            try
            {
                await Task.WhenAll(discoveryTasks);

                try
                {
                    await General.ApplicationDiscoveryComplete(WebViewIdentifier.Main);
                    Log.Information("[app-discovery] Complete signal sent");

                    // HACK: give some time before delayed marking of discovery completion is recorded
                    // otherwise host might end up reindexing at the next application launch
                    await Task.Delay(1000);
                }
                catch (Exception e)
                {
                    Log.Error(e, "[app-discovery] Failed to signal completion to FE");
                }
            }
            catch (Exception e)
            {
                Log.Fatal(e, "[app-discovery]");
            }
            finally
            {
                // This runs whether discovery succeeded, discovery failed or the signal failed, so
                // the host records discovery as completed once this task ends.
                App.MarkApplicationDiscoveryCompleted();
                Log.Information("[app-discovery] Marking as completed for the host");
            }
        });
	}
}
