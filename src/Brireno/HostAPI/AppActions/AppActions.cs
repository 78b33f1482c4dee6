/*
 * Connects the app to the Windows AI Actions runtime. In a packaged process, the static
 * constructor creates an ActionRuntime through COM and caches every action definition from its
 * catalog once. GetFileActions and GetTextActions wrap their input in an entity and ask the
 * catalog which actions accept it, returning each action's id, description and icon path.
 * InvokeAction finds a cached definition by id, fills the inputs of its first overload from one
 * content string, and invokes it. When the runtime cannot be created, the lookups return empty
 * lists and InvokeAction does nothing.
 */
using Brireno.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using File = System.IO.File;
using Path = System.IO.Path;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Windows.AI.Actions;
using Windows.AI.Actions.Hosting;
using Windows.Win32;
using Windows.Win32.System.Com;
using WinRT;

namespace Brireno.HostAPI.AppActions;

internal static class AppActions
{
    internal sealed record AppAction(string id, string description, string icon);

    /// <summary>
    /// Interface and class identifiers passed to CoCreateInstance in the static constructor.
    /// </summary>
    private static readonly Guid IActionRuntimeIID = Guid.Parse("206EFA2C-C909-508A-B4B0-9482BE96DB9C");
    private static readonly Guid ClassId = Guid.Parse("C36FEF7E-35F3-4192-9F2C-AF1FD425FB85");

    /// <summary>
    /// Stays null when the process is unpackaged or creation fails, and IsSupported is derived from
    /// that.
    /// </summary>
    private static readonly ActionRuntime Runtime;
    public static bool IsSupported => Runtime is not null;
    /// <summary>
    /// Starts empty so that InvokeAction finds nothing when the runtime is missing; it is filled
    /// once, so it is a snapshot taken at startup.
    /// </summary>
    private static readonly ActionDefinition[] AllActions = [];

    static AppActions()
    {
        if (!Msix.IsPackaged) return;
        try
        {
            // CLSCTX_LOCAL_SERVER asks for an out-of-process server; a failing HRESULT is thrown
            // and logged below, leaving Runtime null.
            Marshal.ThrowExceptionForHR(PInvoke.CoCreateInstance(in ClassId, null, CLSCTX.CLSCTX_LOCAL_SERVER, in IActionRuntimeIID, out var ptr));
            Runtime = MarshalInterface<ActionRuntime>.FromAbi(Marshal.GetIUnknownForObject(ptr));
        }
        catch (Exception e)
        {
            App.log.Error(e, "Error creating ActionRuntime object");
        }

        if (Runtime != null)
        {
            AllActions = Runtime.ActionCatalog.GetAllActions();
        }
    }

    public static async Task InvokeAction(string id, string content)
    {
        if (!IsSupported) return;

        // Linear search by exact id; an unknown id simply ends the call.
        var def = AllActions.FirstOrDefault(d => d.Id == id);
        if (def == null) return;

        var overloads = def.GetOverloads();
        if (overloads.Length == 0) return;

        using var context = Runtime.CreateInvocationContext(id);

        // Only the first overload is used, and every input of a known kind gets the same content,
        // built as a photo, document, file or text entity; inputs of other kinds are left unset.
        var overload = overloads[0];
        foreach (var input in overload.GetInputs())
        {
            switch (input.Kind)
            {
                case ActionEntityKind.Photo:
                    context.SetInputEntity(input.Name, context.EntityFactory.CreatePhotoEntity(content));
                    break;
                case ActionEntityKind.Document:
                    context.SetInputEntity(input.Name, context.EntityFactory.CreateDocumentEntity(content));
                    break;
                case ActionEntityKind.File:
                    context.SetInputEntity(input.Name, context.EntityFactory.CreateFileEntity(content));
                    break;
                case ActionEntityKind.Text:
                    context.SetInputEntity(input.Name, context.EntityFactory.CreateTextEntity(content));
                    break;
                default:
                    break;
            }
        }

        await overload.InvokeAsync(context);
    }

    /// <summary>
    /// Case-insensitive comparison, so ".PNG" counts as an image.
    /// </summary>
    private static readonly HashSet<string> imageExtensions = new(StringComparer.OrdinalIgnoreCase)
    {
        ".jpg",
        ".jpeg",
        ".png"
    };

    private static readonly HashSet<string> documentExtensions = new(StringComparer.OrdinalIgnoreCase)
    {
        ".doc",
        ".docx",
        ".pdf",
        ".txt"
    };

    /// <summary>
    /// Entity type follows the extension: "scan.PDF" gives ".PDF", which matches
    /// documentExtensions, so a document entity; "data.zip" falls through to a file entity. A
    /// missing file returns an empty list.
    /// </summary>
    public static List<AppAction> GetFileActions(string path)
    {
        if (!IsSupported || !File.Exists(path))
            return [];

        var extension = Path.GetExtension(path);

        var inputs = imageExtensions.Contains(extension)
            ? [Runtime.EntityFactory.CreatePhotoEntity(path)]
            : documentExtensions.Contains(extension)
                ? new ActionEntity[] { Runtime.EntityFactory.CreateDocumentEntity(path) }
                : new ActionEntity[] { Runtime.EntityFactory.CreateFileEntity(path) };

        return Runtime.ActionCatalog.GetActionsForInputs(inputs)
            .Select(instance => new AppAction(
                instance.Definition.Id,
                instance.Definition.Description,
                instance.Definition.IconFullPath))
            .ToList();
    }

    public static List<AppAction> GetTextActions(string text)
    {
        // Null or empty text returns an empty list without touching the runtime.
        if (!IsSupported || string.IsNullOrEmpty(text))
            return [];

        TextActionEntity textEntity = Runtime.EntityFactory.CreateTextEntity(text);

        return Runtime.ActionCatalog.GetActionsForInputs(new ActionEntity[] { textEntity })
            .Select(instance => new AppAction(
                instance.Definition.Id,
                instance.Definition.Description,
                icon: instance.Definition.IconFullPath))
            .ToList();
    }
}
