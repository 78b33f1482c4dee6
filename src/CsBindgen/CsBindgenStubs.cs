/*
 * Each struct wraps one unsafe pointer to its Impl counterpart.
 */
using Windows.Win32.Foundation;

namespace CsBindgen;

internal struct ClipboardContext
{
    public unsafe ClipboardContextImpl* Item1;
}

internal struct ShortcutsContext
{
    public unsafe ShortcutsContextImpl* Item1;
}
