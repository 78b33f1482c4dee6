/*
 * Defines the input that names the path to reveal.
 */
using System.Windows;
using Microsoft.Win32;

namespace Brireno.IPC.Handlers.Applications;

public static class RevealRequestHandler
{
    public record Input(string path);
}
