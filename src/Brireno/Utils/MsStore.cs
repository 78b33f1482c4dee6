using Windows.ApplicationModel;
using Windows.Management.Deployment;
using Windows.Services.Store;
using Windows.Win32;
using Serilog;

namespace Brireno.Utils;

static class MsStore
{
	/// <summary>
	/// Family of the Microsoft Store build.
	/// </summary>
	const string StorePackageFamilyName = "Brireno.Brireno_qypenmj9wpt2a";

	/// <summary>
	/// Family of the older build signed with the DigiCert certificate and installed outside the Store.
	/// </summary>
	const string DigicertPackageFamilyName = "Com.BrirenoTechnologiesLtd.Brireno.Production_yw58zcv7bpp5a";

	/// <summary>
	/// True when this process runs from the Store build's package. A full name is
	/// "Name_Version_Architecture_ResourceId_PublisherId" and its family "Name_PublisherId".
	/// </summary>
	static internal bool IsStoreBuild =>
		Msix.CurrentBrirenoPackageFullName?.Split('_') is [var name, .., var publisherId]
		&& $"{name}_{publisherId}" == StorePackageFamilyName;

	static internal Package? GetInstalledDigicertBrirenoPackage()
	{
		return new PackageManager().FindPackagesForUser(string.Empty, DigicertPackageFamilyName).FirstOrDefault();
	}

	static internal async Task<bool> IsUpdateAvailable()
	{
		var updates = await StoreContext.GetDefault().GetAppAndOptionalStorePackageUpdatesAsync();
		return updates.Count > 0;
	}

	static internal Task<bool> CanSilentlyDownloadStorePackageUpdates()
	{
		return Task.FromResult(StoreContext.GetDefault().CanSilentlyDownloadStorePackageUpdates);
	}

	/// <summary>
	/// Downloads and installs the Store updates of this app. Silent installs without asking; Windows
	/// then closes the app to update it, so the next start is marked as a silent restart after an
	/// update (App data "MsStoreJustUpdated"). Otherwise the Store asks the user in a dialog owned by
	/// the foreground window.
	/// </summary>
	static internal async Task<(bool success, string? error)> StartUpdateAsync(bool silent)
	{
		try
		{
			var context = StoreContext.GetDefault();
			var updates = await context.GetAppAndOptionalStorePackageUpdatesAsync();
			if (updates.Count == 0)
			{
				return (false, "No update available");
			}

			StorePackageUpdateResult result;
			if (silent)
			{
				App.Current.Data.SetMsStoreJustUpdated(true);
				result = await context.TrySilentDownloadAndInstallStorePackageUpdatesAsync(updates);
			}
			else
			{
				WinRT.Interop.InitializeWithWindow.Initialize(context, (nint)PInvoke.GetForegroundWindow());
				result = await context.RequestDownloadAndInstallStorePackageUpdatesAsync(updates);
			}

			Log.Information("MS Store update finished with {State} (silent: {Silent})", result.OverallState, silent);
			if (result.OverallState == StorePackageUpdateState.Completed)
			{
				return (true, null);
			}

			if (silent)
			{
				App.Current.Data.SetMsStoreJustUpdated(false);
			}
			return (false, result.OverallState.ToString());
		}
		catch (Exception e)
		{
			Log.Error(e, "MS Store update failed");
			if (silent)
			{
				App.Current.Data.SetMsStoreJustUpdated(false);
			}
			return (false, e.Message);
		}
	}
}
