// Stands in for the Windows.Win32.Graphics.Gdi and Windows.Win32.Graphics.Dwm types that the
// Microsoft.Windows.CsWin32 source generator would have emitted for this project (monitor and GDI object handles,
// monitor and display-device structs, DWM window attributes). Written by hand in the generator's shapes; only the
// members the code uses.
#pragma warning disable CS1591, CS0649

namespace Windows.Win32.Graphics.Gdi
{
    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HMONITOR : global::System.IEquatable<HMONITOR>
    {
        internal readonly nint Value;

        internal static HMONITOR Null => default;

        public static bool operator ==(HMONITOR left, HMONITOR right) => left.Value == right.Value;

        public static bool operator !=(HMONITOR left, HMONITOR right) => !(left == right);

        public bool Equals(HMONITOR other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HMONITOR other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HGDIOBJ
    {
        internal readonly unsafe void* Value;

        internal unsafe HGDIOBJ(void* value) => this.Value = value;

        public static unsafe explicit operator HGDIOBJ(nint value) => new HGDIOBJ((void*)value);
    }

    internal enum MONITOR_FROM_FLAGS : uint
    {
        MONITOR_DEFAULTTONEAREST = 2U,
    }

    internal partial struct MONITORINFO
    {
        /// <summary>The size of the structure in bytes; set before calling GetMonitorInfo.</summary>
        internal uint cbSize;

        internal global::Windows.Win32.Foundation.RECT rcMonitor;

        internal global::Windows.Win32.Foundation.RECT rcWork;

        internal uint dwFlags;
    }

    internal partial struct MONITORINFOEXW
    {
        internal MONITORINFO monitorInfo;

        /// <summary>The monitor's device name, e.g. \\.\DISPLAY1.</summary>
        internal __char_32 szDevice;

        internal unsafe partial struct __char_32
        {
            internal fixed char Value[32];

            public override readonly string ToString()
            {
                fixed (char* p = this.Value)
                {
                    return new string(p, 0, global::System.MemoryExtensions.IndexOf(new global::System.ReadOnlySpan<char>(p, 32), '\0') is int n and >= 0 ? n : 32);
                }
            }
        }
    }

    internal partial struct DISPLAY_DEVICEW
    {
        internal uint cb;

        internal __char_32 DeviceName;

        internal __char_128 DeviceString;

        internal uint StateFlags;

        internal __char_128 DeviceID;

        internal __char_128 DeviceKey;

        internal unsafe partial struct __char_32
        {
            internal fixed char Value[32];
        }

        internal unsafe partial struct __char_128
        {
            internal fixed char Value[128];

            public override readonly string ToString()
            {
                fixed (char* p = this.Value)
                {
                    return new string(p, 0, global::System.MemoryExtensions.IndexOf(new global::System.ReadOnlySpan<char>(p, 128), '\0') is int n and >= 0 ? n : 128);
                }
            }
        }
    }
}

namespace Windows.Win32.Graphics.Dwm
{
    internal enum DWMWINDOWATTRIBUTE : int
    {
        DWMWA_NCRENDERING_POLICY = 2,
        DWMWA_EXTENDED_FRAME_BOUNDS = 9,
        DWMWA_CLOAK = 13,
        DWMWA_WINDOW_CORNER_PREFERENCE = 33,
    }

    internal enum DWMNCRENDERINGPOLICY : int
    {
        DWMNCRP_ENABLED = 2,
    }

    internal enum DWM_WINDOW_CORNER_PREFERENCE : int
    {
        DWMWCP_DONOTROUND = 1,
        DWMWCP_ROUND = 2,
    }
}
