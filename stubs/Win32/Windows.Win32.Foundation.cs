// Stands in for the Windows.Win32.Foundation types that the Microsoft.Windows.CsWin32 source generator would have
// emitted for this project (handle and typedef structs, RECT/POINT/SIZE with their System.Drawing helpers, LUID,
// WIN32_ERROR), written by hand in its shapes.
// Only members the code uses are present. Deviations from the generator's 0.3.x shapes, forced by call sites:
// HWND.Value is an nint (WebViewWindow reads it outside unsafe code), and HANDLE has no conversion to void* (so
// `new IntPtr(handle)` binds to IntPtr(long) and is not ambiguous).
#pragma warning disable CS1591, CS0649

namespace Windows.Win32.Foundation
{
    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HWND : global::System.IEquatable<HWND>
    {
        internal readonly nint Value;

        internal HWND(nint value) => this.Value = value;

        internal static HWND Null => default;

        /// <summary>The broadcast target of SendMessage/PostMessage (HWND_BROADCAST = 0xFFFF).</summary>
        internal static readonly HWND HWND_BROADCAST = new HWND(0xFFFF);

        internal bool IsNull => this.Value == default;

        public static implicit operator nint(HWND value) => value.Value;

        public static explicit operator HWND(nint value) => new HWND(value);

        public static bool operator ==(HWND left, HWND right) => left.Value == right.Value;

        public static bool operator !=(HWND left, HWND right) => !(left == right);

        public bool Equals(HWND other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HWND other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();

        /// <summary>Hexadecimal, e.g. "0x1a2b"; window ids sent to the front end are parsed back from it.</summary>
        public override string ToString() => $"0x{(nuint)this.Value:x}";
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HANDLE
    {
        internal readonly nint Value;

        internal HANDLE(nint value) => this.Value = value;

        public static implicit operator nint(HANDLE value) => value.Value;

        public static explicit operator HANDLE(nint value) => new HANDLE(value);
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HINSTANCE
    {
        internal readonly nint Value;

        public static implicit operator nint(HINSTANCE value) => value.Value;
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HLOCAL
    {
        internal readonly nint Value;

        internal HLOCAL(nint value) => this.Value = value;

        public static explicit operator HLOCAL(nint value) => new HLOCAL(value);
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct BOOL
    {
        internal readonly int Value;

        internal BOOL(bool value) => this.Value = value ? 1 : 0;

        public static implicit operator bool(BOOL value) => value.Value != 0;

        public static implicit operator BOOL(bool value) => new BOOL(value);
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct BOOLEAN
    {
        internal readonly byte Value;

        internal BOOLEAN(byte value) => this.Value = value;

        public static implicit operator bool(BOOLEAN value) => value.Value != 0;

        public static implicit operator BOOLEAN(bool value) => new BOOLEAN(value ? (byte)1 : (byte)0);
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HRESULT
    {
        internal readonly int Value;

        public static implicit operator int(HRESULT value) => value.Value;

        public override string ToString() => $"0x{this.Value:X8}";

        internal bool Succeeded => this.Value >= 0;

        internal bool Failed => this.Value < 0;
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct LRESULT
    {
        internal readonly nint Value;
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct WPARAM
    {
        internal readonly nuint Value;

        internal WPARAM(nuint value) => this.Value = value;

        public static implicit operator WPARAM(nuint value) => new WPARAM(value);
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct LPARAM
    {
        internal readonly nint Value;

        internal LPARAM(nint value) => this.Value = value;

        public static implicit operator LPARAM(nint value) => new LPARAM(value);
    }

    /// <summary>A pointer to a null-terminated UTF-16 string that the callee may write.</summary>
    [global::System.Diagnostics.DebuggerDisplay("{" + nameof(DebuggerDisplay) + "}")]
    internal unsafe readonly partial struct PWSTR
    {
        internal readonly char* Value;

        internal PWSTR(char* value) => this.Value = value;

        public static implicit operator PWSTR(char* value) => new PWSTR(value);

        /// <summary>The characters up to the terminating null, or null for a null pointer.</summary>
        public override string ToString() => this.Value is null ? null : new string(this.Value);

        private string DebuggerDisplay => this.ToString();
    }

    /// <summary>A pointer to a constant null-terminated UTF-16 string.</summary>
    [global::System.Diagnostics.DebuggerDisplay("{" + nameof(DebuggerDisplay) + "}")]
    internal unsafe readonly partial struct PCWSTR
    {
        internal readonly char* Value;

        internal PCWSTR(char* value) => this.Value = value;

        public static implicit operator PCWSTR(char* value) => new PCWSTR(value);

        public override string ToString() => this.Value is null ? null : new string(this.Value);

        private string DebuggerDisplay => this.ToString();
    }

    /// <summary>A pointer to a constant list of null-terminated UTF-16 strings that ends with an extra null.</summary>
    internal unsafe readonly partial struct PCZZWSTR
    {
        internal readonly char* Value;

        internal PCZZWSTR(char* value) => this.Value = value;
    }

    /// <summary>A string allocated by SysAllocString and freed by SysFreeString.</summary>
    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal unsafe readonly partial struct BSTR
    {
        internal readonly char* Value;

        internal BSTR(char* value) => this.Value = value;

        public static explicit operator BSTR(nint value) => new BSTR((char*)value);
    }

    internal partial struct RECT
    {
        internal int left;

        internal int top;

        internal int right;

        internal int bottom;

        public static implicit operator global::System.Drawing.Rectangle(RECT value) => new global::System.Drawing.Rectangle(value.left, value.top, value.Width, value.Height);

        internal readonly int Width => unchecked(this.right - this.left);

        internal readonly int Height => unchecked(this.bottom - this.top);

        internal readonly int X => this.left;

        internal readonly int Y => this.top;

        internal readonly global::System.Drawing.Size Size => new global::System.Drawing.Size(this.Width, this.Height);
    }

    internal partial struct POINT
    {
        internal int x;

        internal int y;

        internal POINT(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator POINT(global::System.Drawing.Point point) => new POINT(point.X, point.Y);
    }

    internal partial struct SIZE
    {
        internal int cx;

        internal int cy;

        internal readonly int Width => this.cx;

        internal readonly int Height => this.cy;
    }

    /// <summary>A locally unique identifier, e.g. of a privilege.</summary>
    internal partial struct LUID
    {
        internal uint LowPart;

        internal int HighPart;
    }

    /// <summary>Win32 error codes the code names (the values Marshal.GetLastWin32Error returns).</summary>
    internal enum WIN32_ERROR : uint
    {
        ERROR_ACCESS_DENIED = 5U,
        ERROR_INVALID_PARAMETER = 87U,
        ERROR_INVALID_FLAGS = 1004U,
        ERROR_NOT_FOUND = 1168U,
        ERROR_NO_SUCH_LOGON_SESSION = 1312U,
        ERROR_BAD_USERNAME = 2202U,
    }
}
