/*
 * Defines a batch of index entries, each with a name, a kind and an optional value.
 */
namespace Brireno.IPC.Client;

public partial class Indexer(NamedPipeClientMachine namedPipeClientMachine)
{
    public record UpdateInput(UpdateInput.Entry[] entries)
    {
        public record Entry(string name, Entry.ContentType type, string? value)
        {
            public enum ContentType
            {
                /// <summary>
                /// The values are set explicitly, so reordering the members does not change any of
                /// them.
                /// </summary>
                Application = 0,
                Preferencepane = 1,
                Folder = 2,
                Bundle = 3,
                Suggestion = 4
            }
        }
    }
}
