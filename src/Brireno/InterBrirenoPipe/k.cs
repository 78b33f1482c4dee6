/*
 * Pipe name shared by client and server, with the flavour included so each flavour uses its own
 * pipe.
 */
namespace Brireno.InterBrirenoPipe;

static class k
{
	internal static readonly string PIPE_NAME = $"InterBrireno{Flavour.Current}NamedPipe";
}
