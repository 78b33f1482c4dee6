/*
 * Bit flags, combined with OR into one uint value. Each FOFX member takes one bit from 16 to 31,
 * and each FOF member takes one bit from 0 to 15, so the two groups never overlap. FOF_NO_UI is
 * the only member made of several bits.
 */
namespace Windows.Win32.UI.Shell;

/// <summary>
/// <para>Defines settings for <c>IFileOperation</c> operations.</para>
/// </summary>
[global::System.FlagsAttribute]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
internal enum FILEOPERATION_FLAGS : uint
{
    FOFX_NOSKIPJUNCTIONS = 65536u,
    FOFX_PREFERHARDLINK = 131072u,
    FOFX_SHOWELEVATIONPROMPT = 262144u,
    FOFX_RECYCLEONDELETE = 524288u,
    FOFX_EARLYFAILURE = 1048576u,
    FOFX_PRESERVEFILEEXTENSIONS = 2097152u,
    FOFX_KEEPNEWERFILE = 4194304u,
    FOFX_NOCOPYHOOKS = 8388608u,
    FOFX_NOMINIMIZEBOX = 16777216u,
    FOFX_MOVEACLSACROSSVOLUMES = 33554432u,
    FOFX_DONTDISPLAYSOURCEPATH = 67108864u,
    FOFX_DONTDISPLAYDESTPATH = 134217728u,
    FOFX_REQUIREELEVATION = 268435456u,
    FOFX_ADDUNDORECORD = 536870912u,
    FOFX_COPYASDOWNLOAD = 1073741824u,
    /// <summary>
    /// 2147483648 is bit 31, above int.MaxValue, so it fits only because the underlying type is
    /// uint.
    /// </summary>
    FOFX_DONTDISPLAYLOCATIONS = 2147483648u,
    FOF_MULTIDESTFILES = 1u,
    FOF_CONFIRMMOUSE = 2u,
    FOF_SILENT = 4u,
    FOF_RENAMEONCOLLISION = 8u,
    FOF_NOCONFIRMATION = 16u,
    FOF_WANTMAPPINGHANDLE = 32u,
    FOF_ALLOWUNDO = 64u,
    FOF_FILESONLY = 128u,
    FOF_SIMPLEPROGRESS = 256u,
    FOF_NOCONFIRMMKDIR = 512u,
    FOF_NOERRORUI = 1024u,
    FOF_NOCOPYSECURITYATTRIBS = 2048u,
    FOF_NORECURSION = 4096u,
    FOF_NO_CONNECTED_ELEMENTS = 8192u,
    FOF_WANTNUKEWARNING = 16384u,
    FOF_NORECURSEREPARSE = 32768u,
    /// <summary>
    /// 1556 = FOF_SILENT 4 + FOF_NOCONFIRMATION 16 + FOF_NOCONFIRMMKDIR 512 + FOF_NOERRORUI 1024,
    /// so this value sets all four of those bits at once.
    /// </summary>
    FOF_NO_UI = 1556u,
}
