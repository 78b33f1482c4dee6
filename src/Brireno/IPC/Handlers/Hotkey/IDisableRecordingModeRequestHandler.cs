/*
 * Declares a handler contract for a request with no input, whose default static Method supplies
 * the name hotkey.disableRecordingMode.
 */
namespace Brireno.IPC.Handlers.Hotkey;

internal interface IDisableRecordingModeRequestHandler : IRequestHandler<Source>
{
    static abstract Task IRequestHandler<Source>.Handle(Source source);

    static string IRequestHandler<Source>.Method()
    {
        return "hotkey.disableRecordingMode";
    }
}
