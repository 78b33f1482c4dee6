/*
 * Two exclusion kinds, path and frontmost, kept as lowercase member names.
 */
namespace Brireno.IPC.Handlers.Applications;

internal enum ExcludeType
{
    path,
    frontmost,
}
