namespace Windows.Win32.UI.Shell;

/// <summary>
/// <para>Specifies whether to filter results when using IQueryAssociations::EnumAssociationHandlers to enumerate handlers for a file type.</para>
/// </summary>
[global::System.FlagsAttribute]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
internal enum ASSOC_FILTER : int
{
    /// <summary>
    /// <para>Do not filter the results.</para>
    /// </summary>
    ASSOC_FILTER_NONE = 0,
    /// <summary>
    /// <para>Return only what Windows has determined are the recommended applications for the file type.</para>
    /// </summary>
    ASSOC_FILTER_RECOMMENDED = 1,
}
