/*
 * Event data that marks whether a launch is a relaunch after a failure.
 */
namespace Brireno;

internal class LaunchedEventArgs : EventArgs
{
    internal required bool IsRelaunchAfterFailure { get; init; }
}
