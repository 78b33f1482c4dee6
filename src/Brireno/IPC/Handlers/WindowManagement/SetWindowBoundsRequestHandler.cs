/*
 * Moves and resizes a window named by a hexadecimal handle string, as asked by an IPC caller.
 * Handle fills missing position or size parts from the window's current visible frame, and
 * maximizes instead when the resulting size equals the screen's working area. It restores a
 * maximized window before moving it. It then offsets the target by the difference between the
 * window rectangle and the visible frame. Given coordinates are relative to the working area of
 * the window's current screen. Native failures are logged rather than thrown.
 */
using System.Drawing;
using System.Windows.Forms;
using Brireno.Utils;
using Serilog;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;
using CsBindgen;

namespace Brireno.IPC.Handlers.WindowManagement;

[IPCHandler]
internal class SetWindowBoundsRequestHandler : ISetWindowBoundsRequestHandler<SetWindowBoundsRequestHandler.Input> {
	public static Task Handle(Input input, Source source) {
		if (string.IsNullOrEmpty(input.Id)) {
			return Task.CompletedTask;
		}

		// Id is parsed as base 16, so "1A2B" gives handle 6699. A non-hex Id makes Convert.ToInt64
		// throw.
		HWND hWnd = new(new IntPtr(Convert.ToInt64(input.Id, 16)));

		if (input.Bounds is null) {
			Log.Warning("SetWindowBounds: No bounds specified");
			return Task.CompletedTask;
		}

		global::System.Windows.Forms.Screen screen = global::System.Windows.Forms.Screen.FromHandle(hWnd);
		int screenX = screen.WorkingArea.X;
		int screenY = screen.WorkingArea.Y;

		if (!NativeMethods.GetWindowExtendedFrameBounds(hWnd, out Rectangle windowRectangle)) {
			Log.Error("SetWindowBounds: Failed to get window extended frame bounds");
			return Task.CompletedTask;
		}

		// Only coordinates the caller gave are working-area relative. A coordinate taken from the
		// current frame is already absolute and must not be offset again.
		bool isRelativeX = input.Bounds.Position?.X is not null;
		bool isRelativeY = input.Bounds.Position?.Y is not null;

		int windowX = input.Bounds.Position?.X ?? windowRectangle.X;
		int windowY = input.Bounds.Position?.Y ?? windowRectangle.Y;
		int windowWidth = input.Bounds.Size?.Width ?? windowRectangle.Width;
		int windowHeight = input.Bounds.Size?.Height ?? windowRectangle.Height;

		// The check uses the merged size, so a size matching the working area maximizes the
		// window, e.g. a 1920x1040 request on a 1920x1040 area. Any requested position is then
		// ignored.
		if (screen.WorkingArea.Size == new Size(windowWidth, windowHeight)) {
			if (!NativeContext.MaximizeWindow(hWnd)) {
				Log.Error("SetWindowBounds: Failed to maximize window");
			}

			return Task.CompletedTask;
		}

		// Restoring comes first because a maximized window would not take the new bounds.
		// Re-reading the frame keeps the frame delta based on the restored window.
		if (PInvoke.IsZoomed(hWnd)) {
			NativeContext.RestoreWindow(hWnd);

			// Refresh window boundaries after restore
			NativeMethods.GetWindowExtendedFrameBounds(hWnd, out windowRectangle);
		}

		// The delta between the two rectangles is added to the target. For example, a rectangle at
		// X=-7 and width 1934 around a frame at X=0 and width 1920 shifts X by -7 and adds 14 to
		// the width.
		if (NativeMethods.GetWindowRect(hWnd, out Rectangle extendedRectangle)) {
			// Compensate for window frame
			windowY += (extendedRectangle.Y - windowRectangle.Y);
			windowHeight += (extendedRectangle.Height - windowRectangle.Height);
			windowX += (extendedRectangle.X - windowRectangle.X);
			windowWidth += (extendedRectangle.Width - windowRectangle.Width);
		}

		// The offset is added after the frame delta. With X=100, a delta of -7 and a working area
		// at X=1920, the window goes to 2013.
		if (isRelativeX) {
			windowX += screenX;
		}

		if (isRelativeY) {
			windowY += screenY;
		}

		// The window is neither activated nor moved in the z-order.
		SET_WINDOW_POS_FLAGS flags = SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE | SET_WINDOW_POS_FLAGS.SWP_NOZORDER;

		// The window moves unless both coordinates are null. If only one is given, the other keeps
		// the window's absolute current value.
		if (input.Bounds.Position?.X is null &&
			input.Bounds.Position?.Y is null) {

			flags |= SET_WINDOW_POS_FLAGS.SWP_NOMOVE;
		}

		if (input.Bounds.Size?.Width is null &&
			input.Bounds.Size?.Height is null) {

			flags |= SET_WINDOW_POS_FLAGS.SWP_NOSIZE;
		}

		Log.Verbose("SetWindowBounds: Setting window bounds to ({X}, {Y}) with size {Width}x{Height}", windowX, windowY, windowWidth, windowHeight);

		if (!NativeContext.SetWindowPos(hWnd, windowX, windowY, windowWidth, windowHeight, (uint)flags)) {
			Log.Error("SetWindowBounds: Failed to set window position");
		}

		return Task.CompletedTask;
	}

	/// <summary>
	/// Id is required, while Bounds may be null, which Handle logs and ignores.
	/// </summary>
	internal sealed record Input {
		public required string Id { get; set; }
		public BoundsInput? Bounds { get; set; }
		public string? DesktopId { get; set; }
	}

	internal sealed record BoundsInput {
		public PositionInput? Position { get; set; }
		public SizeInput? Size { get; set; }
	}

	/// <summary>
	/// Coordinates are relative to the working area of the screen the window is on now.
	/// </summary>
	internal sealed record PositionInput {
		public int? X { get; set; }
		public int? Y { get; set; }
	}

	/// <summary>
	/// Width and Height are in visible-frame terms and are enlarged by the frame delta before the
	/// window is sized.
	/// </summary>
	internal sealed record SizeInput {
		public int? Width { get; set; }
		public int? Height { get; set; }
	}
}
