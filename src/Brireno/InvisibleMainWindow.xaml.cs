using System;
using System.Windows;
using System.Windows.Interop;
using Serilog;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;
using Application = System.Windows.Application;
using CsBindgen;

namespace Brireno;

/// <summary>
/// Optimal hidden window for handling system messages.
/// A window cannot be Invisible or have the ToolWindow style - both prevent the window from receiving Windows messages on .NET framework.
/// </summary>
public partial class InvisibleMainWindow : Window
{
	readonly ILogger _log = Log.ForContext<InvisibleMainWindow>();

	HwndSource? _hwndSource;
	
	public InvisibleMainWindow()
	{
		InitializeComponent();
		_log.Debug("InvisibleMainWindow created");
	}

	protected override void OnSourceInitialized(EventArgs e)
	{
		base.OnSourceInitialized(e);
		
		_hwndSource = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
		// Hook is attached here because the window handle does not exist before source
		// initialisation.
		_hwndSource?.AddHook(WndProc);
		
		IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
		NativeMethods.HideFromTaskbar(hwnd);
		// 1x1 size without activating or moving keeps the window effectively invisible while still
		// receiving messages.
		PInvoke.SetWindowPos(
			new HWND(hwnd), 
			HWND.Null, 
			0, 
			0, 
			1, 
			1,
			SET_WINDOW_POS_FLAGS.SWP_DRAWFRAME |
			SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE |
			SET_WINDOW_POS_FLAGS.SWP_NOMOVE |
			SET_WINDOW_POS_FLAGS.SWP_NOZORDER);
		
		_log.Debug("InvisibleMainWindow initialized with handle {Handle}", hwnd);
	}
	
	void InitiateShutdown(string message)
	{
		// Sets the flag before calling Shutdown so repeated end-session or quit messages shut down
		// only once.
		bool isAlreadyShuttingDown = App.Current.IsShuttingDown;
		App.Current.IsShuttingDown = true;
		_log.Information("Received {Message} - performing graceful shutdown", message);
		
		if (!isAlreadyShuttingDown)
		{
			Application.Current.Shutdown();
		}
	}

	IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
	{
		switch ((uint)msg)
		{
			case PInvoke.WM_QUERYENDSESSION:
				_log.Information("Received WM_QUERYENDSESSION - System is shutting down");
				// Cancel UI Access Helper monitoring before shutdown to prevent restart prompt
				// Returning 1 (true) allows the shutdown to proceed
				try
				{
					if (!NativeContext.CancelUIAccessHelperMonitoring())
					{
						_log.Warning("Failed to cancel UI Access Helper monitoring");
					}
				}
				catch (Exception ex)
				{
					_log.Error(ex, "Error canceling UI Access Helper monitoring");
				}
				handled = true;
				// Nonzero lets the session end; this is returned even if cancelling the monitoring
				// failed.
				return 1; // Allow shutdown to proceed
			case PInvoke.WM_ENDSESSION:
				handled = true;
				if (wParam != IntPtr.Zero)
				{
					InitiateShutdown("WM_ENDSESSION");
				}
				break;
			case PInvoke.WM_QUIT:
				handled = true;
				InitiateShutdown("WM_QUIT");
				break;
		}
		
		return IntPtr.Zero;
	}

	protected override void OnClosed(EventArgs e)
	{
		_log.Information("OnClosed");
		// Unhooking before dispose stops WndProc running on a closed window.
		_hwndSource?.RemoveHook(WndProc);
		_hwndSource?.Dispose();
		base.OnClosed(e);
	}
}
