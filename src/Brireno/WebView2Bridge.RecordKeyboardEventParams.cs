/*
 * Defines a recorded keyboard event: type, key, code and modifier flags, where fn may be absent.
 */
namespace Brireno;

public partial class WebView2Bridge
{
    public record struct RecordKeyboardEventParams(
        string eventType,
        string key,
        string code,
        bool shiftKey,
        bool altKey,
        bool metaKey,
        bool ctrlKey,
        bool? fn
    );
}
