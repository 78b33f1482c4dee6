// Stands in for the SafeHandle classes the Microsoft.Windows.CsWin32 source generator would have emitted for this
// project (DeleteObjectSafeHandle for GDI objects, DestroyIconSafeHandle for icons), in the same shape as the
// committed ones in src/Windows/Win32/Windows.Win32.cs.
#pragma warning disable CS1591

namespace Windows.Win32
{
    /// <summary>Provides a SafeHandle for a GDI object, released with DeleteObject.</summary>
    internal class DeleteObjectSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly nint INVALID_HANDLE_VALUE = new(-1);

        internal DeleteObjectSafeHandle(nint preexistingHandle, bool ownsHandle = true)
            : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }

        public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

        protected override bool ReleaseHandle() => PInvoke.DeleteObject((global::Windows.Win32.Graphics.Gdi.HGDIOBJ)this.handle);
    }

    /// <summary>Provides a SafeHandle for an icon, released with DestroyIcon.</summary>
    internal class DestroyIconSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly nint INVALID_HANDLE_VALUE = new(-1);

        internal DestroyIconSafeHandle(nint preexistingHandle, bool ownsHandle = true)
            : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }

        public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

        protected override bool ReleaseHandle() => PInvoke.DestroyIcon((global::Windows.Win32.UI.WindowsAndMessaging.HICON)this.handle);
    }
}
