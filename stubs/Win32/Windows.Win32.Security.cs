// Stands in for the Windows.Win32.Security and Windows.Win32.Security.Credentials types that the
// Microsoft.Windows.CsWin32 source generator would have emitted for this project (token privileges, impersonation,
// the credential manager's CREDENTIALW). Written by hand in the generator's shapes; only the members the code uses.
#pragma warning disable CS1591, CS0649

namespace Windows.Win32.Security
{
    [global::System.Flags]
    internal enum TOKEN_ACCESS_MASK : uint
    {
        TOKEN_ASSIGN_PRIMARY = 0x00000001U,
        TOKEN_DUPLICATE = 0x00000002U,
        TOKEN_QUERY = 0x00000008U,
        TOKEN_ADJUST_PRIVILEGES = 0x00000020U,
    }

    [global::System.Flags]
    internal enum TOKEN_PRIVILEGES_ATTRIBUTES : uint
    {
        SE_PRIVILEGE_ENABLED = 0x00000002U,
    }

    internal enum SECURITY_IMPERSONATION_LEVEL : int
    {
        SecurityImpersonation = 2,
    }

    internal enum TOKEN_TYPE : int
    {
        TokenPrimary = 1,
    }

    internal partial struct LUID_AND_ATTRIBUTES
    {
        internal global::Windows.Win32.Foundation.LUID Luid;

        internal TOKEN_PRIVILEGES_ATTRIBUTES Attributes;
    }

    internal partial struct TOKEN_PRIVILEGES
    {
        internal uint PrivilegeCount;

        internal global::Windows.Win32.VariableLengthInlineArray<LUID_AND_ATTRIBUTES> Privileges;
    }

    internal partial struct SECURITY_ATTRIBUTES
    {
        internal uint nLength;

        internal unsafe void* lpSecurityDescriptor;

        internal global::Windows.Win32.Foundation.BOOL bInheritHandle;
    }
}

namespace Windows.Win32.Security.Credentials
{
    using global::Windows.Win32.Foundation;

    internal enum CRED_TYPE : uint
    {
        CRED_TYPE_GENERIC = 1U,
    }

    internal enum CRED_PERSIST : uint
    {
        CRED_PERSIST_LOCAL_MACHINE = 2U,
    }

    /// <summary>
    /// Declares no flags, unlike the Win32 CRED_FLAGS, which defines flags such as
    /// CRED_FLAGS_USERNAME_TARGET; only the zero value has a name here, though a nonzero value the
    /// credential manager writes still fits the uint-backed enum.
    /// </summary>
    [global::System.Flags]
    internal enum CRED_FLAGS : uint
    {
    }

    internal partial struct CREDENTIAL_ATTRIBUTEW
    {
        internal PWSTR Keyword;

        internal uint Flags;

        internal uint ValueSize;

        internal unsafe byte* Value;
    }

    internal partial struct CREDENTIALW
    {
        internal CRED_FLAGS Flags;

        internal CRED_TYPE Type;

        internal PWSTR TargetName;

        internal PWSTR Comment;

        internal global::System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;

        internal uint CredentialBlobSize;

        internal unsafe byte* CredentialBlob;

        internal CRED_PERSIST Persist;

        internal uint AttributeCount;

        internal unsafe CREDENTIAL_ATTRIBUTEW* Attributes;

        internal PWSTR TargetAlias;

        internal PWSTR UserName;
    }
}
