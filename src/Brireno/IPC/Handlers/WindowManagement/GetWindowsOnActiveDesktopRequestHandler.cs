/*
 * Lists the visible top-level windows that share a monitor with the foreground window, as Window
 * records for an IPC caller. Handle takes handles from NativeContext.EnumerateVisibleWindows,
 * keeps those whose nearest monitor matches the foreground window's, and builds each record
 * through CreateWindowInfo. That method reads style bits, frame bounds and the owning executable,
 * then asks the app discovery service on App.Current for a matching application. ScreenExtensions
 * supplies the desktop id string.
 */
using System.Drawing;
using System.Globalization;
using System.Windows;
using Brireno.HostAPI.AppDiscovery;
using Brireno.Utils;
using Serilog;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.WindowsAndMessaging;
using CsBindgen;

namespace Brireno.IPC.Handlers.WindowManagement;

[IPCHandler]
internal class GetWindowsOnActiveDesktopRequestHandler : IGetWindowsOnActiveDesktopRequestHandler<Window[]> {
	/// <summary>
	/// The result keeps the order that EnumerateVisibleWindows returns. The array is empty when
	/// MonitorFromWindow yields no monitor for the foreground window.
	/// </summary>
	public static Task<Window[]> Handle(Source source) {
		List<Window> windowList = [];
		HWND activeHandle = PInvoke.GetForegroundWindow();
		HMONITOR activeMonitor = PInvoke.MonitorFromWindow(activeHandle, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST);

		if (activeMonitor == HMONITOR.Null) {
			Log.Warning("Failed to get active monitor, returning empty window list");
			return Task.FromResult(Array.Empty<Window>());
		}

		uint[] visibleWindowHandles = NativeContext.EnumerateVisibleWindows();

		foreach (uint visibleWindowHandle in visibleWindowHandles) {
			// The enumerated handle is a uint, so it is widened to nint before it becomes an HWND.
			HWND hWnd = new((nint)visibleWindowHandle);
			HMONITOR windowMonitor = PInvoke.MonitorFromWindow(hWnd, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST);

			// Monitors are compared by handle. With MONITOR_DEFAULTTONEAREST, a window that spans
			// two monitors counts for the one it overlaps most.
			if (windowMonitor != activeMonitor) {
				continue;
			}

			windowList.Add(CreateWindowInfo(hWnd, hWnd == activeHandle));
		}

		return Task.FromResult(windowList.ToArray());
	}

	/// <summary>
	/// Only Bounds and Application are optional here. Bounds is set only when the frame query
	/// succeeds, and Application only when discovery finds the executable.
	/// </summary>
	internal static Window CreateWindowInfo(HWND hwnd, bool isActive) {
		global::System.Windows.Forms.Screen screen = global::System.Windows.Forms.Screen.FromHandle(hwnd);
		// The id is the screen's hash code, written as a decimal string in the invariant culture
		// so it does not change with locale.
		string desktopId = screen.HMonitor().ToString(CultureInfo.InvariantCulture);
		// Resizable is true only when the window has the WS_THICKFRAME sizing border. Positionable
		// is set true for every window.
		WINDOW_STYLE windowStyles = (WINDOW_STYLE)PInvoke.GetWindowLongPtr(hwnd, WINDOW_LONG_PTR_INDEX.GWL_STYLE);

		// SetWindowBoundsRequestHandler reads an Id by parsing it as base 16, so both handlers
		// must agree on this string's format.
		Window window = new() {
			Id = hwnd.ToString(),
			DesktopId = desktopId,
			Active = isActive,
			Positionable = true,
			Resizable = windowStyles.HasFlag(WINDOW_STYLE.WS_THICKFRAME),
		};

		if (NativeMethods.GetWindowExtendedFrameBounds(hwnd, out Rectangle boundsRect)) {
			window.Bounds = new WindowBounds {
				Position = boundsRect.Location,
				Size = boundsRect.Size,
			};
		}

		// A blank executable path skips the app lookup, which leaves Application at its default.
		string processPath = NativeMethods.GetProcessExecutablePath(NativeMethods.GetWindowThreadProcessId(hwnd));

		if (!string.IsNullOrWhiteSpace(processPath)) {
			CollectedApplication? foundApp = App.Current.HostApi.AppDiscoveryService.GetApplicationFromExecutablePath(processPath);

			if (foundApp is not null) {
				window.Application = new Application(foundApp.DisplayName, processPath, foundApp.Id.IndexPath);
			}
		}

		return window;
	}
}

internal static class ScreenExtensions {
	internal static nint HMonitor(this global::System.Windows.Forms.Screen screen) {
		return screen.GetHashCode();
	}
}
