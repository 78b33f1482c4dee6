// Stands in for the Windows.Win32.Storage.* types that the Microsoft.Windows.CsWin32 source generator would have
// emitted for this project (WIN32_FIND_DATAW, written into by IShellLinkW.GetPath, so its layout is exact), and for
// Storage.EnhancedStorage, which files import without using a type from it. Written by hand in the generator's shapes.
#pragma warning disable CS1591, CS0649

namespace Windows.Win32.Storage.FileSystem
{
    [global::System.Flags]
    internal enum FILE_FLAGS_AND_ATTRIBUTES : uint
    {
    }

    internal partial struct WIN32_FIND_DATAW
    {
        internal uint dwFileAttributes;

        internal global::System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;

        internal global::System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;

        internal global::System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;

        internal uint nFileSizeHigh;

        internal uint nFileSizeLow;

        internal uint dwReserved0;

        internal uint dwReserved1;

        internal __char_260 cFileName;

        internal __char_14 cAlternateFileName;

        internal unsafe partial struct __char_260
        {
            internal fixed char Value[260];
        }

        internal unsafe partial struct __char_14
        {
            internal fixed char Value[14];
        }
    }
}

// Imported by files that use nothing from it; the namespace only has to exist.
namespace Windows.Win32.Storage.EnhancedStorage
{
}
