// Stands in for the Windows.Win32.Foundation types that the Microsoft.Windows.CsWin32 source generator would have
// emitted for this project (handle and typedef structs, RECT/POINT/SIZE with their System.Drawing helpers, LUID,
// WIN32_ERROR). The generator package is not served here, so these are written by hand in its shapes.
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
    internal readonly partial struct HANDLE : global::System.IEquatable<HANDLE>
    {
        internal readonly nint Value;

        internal HANDLE(nint value) => this.Value = value;

        internal static HANDLE Null => default;

        internal bool IsNull => this.Value == default;

        public static implicit operator nint(HANDLE value) => value.Value;

        public static explicit operator HANDLE(nint value) => new HANDLE(value);

        public static bool operator ==(HANDLE left, HANDLE right) => left.Value == right.Value;

        public static bool operator !=(HANDLE left, HANDLE right) => !(left == right);

        public bool Equals(HANDLE other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HANDLE other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();

        public override string ToString() => $"0x{(nuint)this.Value:x}";
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HINSTANCE
    {
        internal readonly nint Value;

        internal HINSTANCE(nint value) => this.Value = value;

        public static implicit operator nint(HINSTANCE value) => value.Value;

        public static explicit operator HINSTANCE(nint value) => new HINSTANCE(value);
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HLOCAL
    {
        internal readonly nint Value;

        internal HLOCAL(nint value) => this.Value = value;

        public static implicit operator nint(HLOCAL value) => value.Value;

        public static explicit operator HLOCAL(nint value) => new HLOCAL(value);
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct BOOL : global::System.IEquatable<BOOL>
    {
        internal readonly int Value;

        internal BOOL(bool value) => this.Value = value ? 1 : 0;

        internal BOOL(int value) => this.Value = value;

        public static implicit operator bool(BOOL value) => value.Value != 0;

        public static implicit operator BOOL(bool value) => new BOOL(value);

        public static implicit operator int(BOOL value) => value.Value;

        public static explicit operator BOOL(int value) => new BOOL(value);

        public static bool operator ==(BOOL left, BOOL right) => left.Value == right.Value;

        public static bool operator !=(BOOL left, BOOL right) => !(left == right);

        public bool Equals(BOOL other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is BOOL other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();

        public override string ToString() => this.Value.ToString();
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct BOOLEAN : global::System.IEquatable<BOOLEAN>
    {
        internal readonly byte Value;

        internal BOOLEAN(byte value) => this.Value = value;

        public static implicit operator bool(BOOLEAN value) => value.Value != 0;

        public static implicit operator BOOLEAN(bool value) => new BOOLEAN(value ? (byte)1 : (byte)0);

        public static implicit operator byte(BOOLEAN value) => value.Value;

        public static explicit operator BOOLEAN(byte value) => new BOOLEAN(value);

        public static bool operator ==(BOOLEAN left, BOOLEAN right) => left.Value == right.Value;

        public static bool operator !=(BOOLEAN left, BOOLEAN right) => !(left == right);

        public bool Equals(BOOLEAN other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is BOOLEAN other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();

        public override string ToString() => this.Value.ToString();
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HRESULT : global::System.IEquatable<HRESULT>
    {
        internal readonly int Value;

        internal HRESULT(int value) => this.Value = value;

        public static implicit operator int(HRESULT value) => value.Value;

        public static explicit operator HRESULT(int value) => new HRESULT(value);

        public static bool operator ==(HRESULT left, HRESULT right) => left.Value == right.Value;

        public static bool operator !=(HRESULT left, HRESULT right) => !(left == right);

        public bool Equals(HRESULT other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HRESULT other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();

        public override string ToString() => $"0x{this.Value:X8}";

        internal bool Succeeded => this.Value >= 0;

        internal bool Failed => this.Value < 0;
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct LRESULT : global::System.IEquatable<LRESULT>
    {
        internal readonly nint Value;

        internal LRESULT(nint value) => this.Value = value;

        public static implicit operator nint(LRESULT value) => value.Value;

        public static explicit operator LRESULT(nint value) => new LRESULT(value);

        public static bool operator ==(LRESULT left, LRESULT right) => left.Value == right.Value;

        public static bool operator !=(LRESULT left, LRESULT right) => !(left == right);

        public bool Equals(LRESULT other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is LRESULT other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();

        public override string ToString() => $"0x{this.Value:x}";
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct WPARAM
    {
        internal readonly nuint Value;

        internal WPARAM(nuint value) => this.Value = value;

        public static implicit operator nuint(WPARAM value) => value.Value;

        public static implicit operator WPARAM(nuint value) => new WPARAM(value);

        public override string ToString() => $"0x{this.Value:x}";
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct LPARAM
    {
        internal readonly nint Value;

        internal LPARAM(nint value) => this.Value = value;

        public static implicit operator nint(LPARAM value) => value.Value;

        public static implicit operator LPARAM(nint value) => new LPARAM(value);

        public override string ToString() => $"0x{this.Value:x}";
    }

    /// <summary>A pointer to a null-terminated UTF-16 string that the callee may write.</summary>
    [global::System.Diagnostics.DebuggerDisplay("{" + nameof(DebuggerDisplay) + "}")]
    internal unsafe readonly partial struct PWSTR : global::System.IEquatable<PWSTR>
    {
        internal readonly char* Value;

        internal PWSTR(char* value) => this.Value = value;

        public static implicit operator char*(PWSTR value) => value.Value;

        public static implicit operator PWSTR(char* value) => new PWSTR(value);

        public static bool operator ==(PWSTR left, PWSTR right) => left.Value == right.Value;

        public static bool operator !=(PWSTR left, PWSTR right) => !(left == right);

        public bool Equals(PWSTR other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is PWSTR other && this.Equals(other);

        public override int GetHashCode() => unchecked((int)this.Value);

        /// <summary>The characters up to the terminating null, or null for a null pointer.</summary>
        public override string ToString() => this.Value is null ? null : new string(this.Value);

        public static implicit operator PCWSTR(PWSTR value) => new PCWSTR(value.Value);

        private string DebuggerDisplay => this.ToString();
    }

    /// <summary>A pointer to a constant null-terminated UTF-16 string.</summary>
    [global::System.Diagnostics.DebuggerDisplay("{" + nameof(DebuggerDisplay) + "}")]
    internal unsafe readonly partial struct PCWSTR : global::System.IEquatable<PCWSTR>
    {
        internal readonly char* Value;

        internal PCWSTR(char* value) => this.Value = value;

        public static explicit operator char*(PCWSTR value) => value.Value;

        public static implicit operator PCWSTR(char* value) => new PCWSTR(value);

        public bool Equals(PCWSTR other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is PCWSTR other && this.Equals(other);

        public override int GetHashCode() => unchecked((int)this.Value);

        public override string ToString() => this.Value is null ? null : new string(this.Value);

        private string DebuggerDisplay => this.ToString();
    }

    /// <summary>A pointer to a constant list of null-terminated UTF-16 strings that ends with an extra null.</summary>
    internal unsafe readonly partial struct PCZZWSTR : global::System.IEquatable<PCZZWSTR>
    {
        internal readonly char* Value;

        internal PCZZWSTR(char* value) => this.Value = value;

        public static explicit operator char*(PCZZWSTR value) => value.Value;

        public static implicit operator PCZZWSTR(char* value) => new PCZZWSTR(value);

        public bool Equals(PCZZWSTR other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is PCZZWSTR other && this.Equals(other);

        public override int GetHashCode() => unchecked((int)this.Value);
    }

    /// <summary>A string allocated by SysAllocString and freed by SysFreeString.</summary>
    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal unsafe readonly partial struct BSTR : global::System.IEquatable<BSTR>
    {
        internal readonly char* Value;

        internal BSTR(char* value) => this.Value = value;

        public static explicit operator BSTR(nint value) => new BSTR((char*)value);

        public static implicit operator nint(BSTR value) => (nint)value.Value;

        public bool Equals(BSTR other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is BSTR other && this.Equals(other);

        public override int GetHashCode() => unchecked((int)this.Value);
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

        public override readonly string ToString() => ((global::System.Drawing.Rectangle)this).ToString();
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

        public static implicit operator global::System.Drawing.Point(POINT point) => new global::System.Drawing.Point(point.x, point.y);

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
