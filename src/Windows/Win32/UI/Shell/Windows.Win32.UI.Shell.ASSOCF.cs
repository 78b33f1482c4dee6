namespace Windows.Win32.UI.Shell;

/// <summary>
/// <para>Specifies the method by which a file association is handled including options specified for searching other areas of the registry under certain conditions.</para>
/// </summary>
[global::System.FlagsAttribute]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
internal enum ASSOCF : uint
{
    /// <summary>
    /// Single-bit flags, except that INIT_BYEXENAME and OPEN_BYEXENAME share the value 2 and so
    /// name the same bit.
    /// </summary>
    ASSOCF_NONE = 0u,
    ASSOCF_INIT_NOREMAPCLSID = 1u,
    ASSOCF_INIT_BYEXENAME = 2u,
    /// <summary>
    /// Same value as ASSOCF_INIT_BYEXENAME, so ToString and switch treat them as one.
    /// </summary>
    ASSOCF_OPEN_BYEXENAME = 2u,
    ASSOCF_INIT_DEFAULTTOSTAR = 4u,
    ASSOCF_INIT_DEFAULTTOFOLDER = 8u,
    ASSOCF_NOUSERSETTINGS = 16u,
    ASSOCF_NOTRUNCATE = 32u,
    ASSOCF_VERIFY = 64u,
    ASSOCF_REMAPRUNDLL = 128u,
    ASSOCF_NOFIXUPS = 256u,
    ASSOCF_IGNOREBASECLASS = 512u,
    ASSOCF_INIT_IGNOREUNKNOWN = 1024u,
    ASSOCF_INIT_FIXED_PROGID = 2048u,
    ASSOCF_IS_PROTOCOL = 4096u,
    ASSOCF_INIT_FOR_FILE = 8192u,
    ASSOCF_IS_FULL_URI = 16384u,
    ASSOCF_PER_MACHINE_ONLY = 32768u,
    ASSOCF_APP_TO_APP = 65536u,
}
