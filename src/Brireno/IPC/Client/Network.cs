/*
 * Declares an empty network client class that takes the named-pipe client in its constructor.
 */
using System.Net.Http.Json;

namespace Brireno.IPC.Client;

public class Network(NamedPipeClientMachine namedPipeClientMachine)
{
}
