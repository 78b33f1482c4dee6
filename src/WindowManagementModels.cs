/*
 * Holds the data shapes that the window-management handlers return: a Window with its bounds and
 * owning application.
 */
using System.Drawing;

namespace Brireno.IPC.Handlers.WindowManagement;

internal class Window
{
    public required string Id { get; set; }

    public required string DesktopId { get; set; }
    public bool Active { get; set; }
    public bool FullScreenSettable { get; set; }
    public bool Resizable { get; set; }
    public bool Positionable { get; set; }
    /// <summary>
    /// The null! initialisers mean Bounds and Application start out null. Code that builds a Window
    /// must set them before they are read.
    /// </summary>
    public WindowBounds Bounds { get; set; } = null!;
    public Application Application { get; set; } = null!;
}

internal class WindowBounds
{
    /// <summary>
    /// Position and Size are both required, so every WindowBounds is created with both values.
    /// </summary>
    public required Point Position { get; set; }
    public required Size Size { get; set; }
}

internal sealed record Application(string name, string path, string windowsAppId);
