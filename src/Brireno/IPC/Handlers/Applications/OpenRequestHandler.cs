/*
 * Carries a path and a foreground flag as read-only values; System.Text.Json fills them by
 * matching the constructor parameter names to the property names.
 */
namespace Brireno.IPC.Handlers.Applications;

public class OpenRequestHandler
{
    public class Input
    {
        public string path { get; }
        public bool foregroundIfRunning { get; }

        public Input(string path, bool foregroundIfRunning)
        {
            this.path = path;
            this.foregroundIfRunning = foregroundIfRunning;
        }
    }
}
