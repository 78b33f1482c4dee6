/*
 * Declares one interface per file system IPC method. Each fixes the method name through a static
 * Method() and re-declares Handle as static abstract, so implementers must supply it. The
 * interfaces differ by shape: no payload, input only, output only, or input and output, always
 * alongside the calling Source. DragStartRequestHandler implements the drag request by moving onto
 * the application dispatcher and asking the caller's main window to start a file drag. The
 * [IPCHandler] attribute marks such implementing classes.
 */
using Brireno.IPC.Handlers.FileSystem;

#pragma warning disable CS8981
namespace Brireno.IPC.Handlers.FileSystem;

internal interface IGetSelectedItemsRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput>
{
    /// <summary>
    /// Re-abstracting the inherited Handle keeps it required in every implementing class, while
    /// Method() stays fixed here so the name stays tied to its handler interface.
    /// </summary>
    abstract static Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);
    static string IRequestHandlerOutput<Source, TOutput>.Method() => "fileSystem.getSelectedItems";
}

internal interface IRevealFileRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    abstract static Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
    static string IRequestHandlerInput<Source, TInput>.Method() => "fileSystem.revealFile";
}

internal interface IOpenInTerminalRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    abstract static Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
    static string IRequestHandlerInput<Source, TInput>.Method() => "fileSystem.openInTerminal";
}

internal interface IOpenFileRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    abstract static Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
    static string IRequestHandlerInput<Source, TInput>.Method() => "fileSystem.openFile";
}

internal interface IPlaceInTrashRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    abstract static Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
    static string IRequestHandlerInput<Source, TInput>.Method() => "fileSystem.placeInTrash";
}

internal interface IEmptyTrashRequestHandler : IRequestHandler<Source>
{
    abstract static Task IRequestHandler<Source>.Handle(Source source);
    static string IRequestHandler<Source>.Method() => "fileSystem.emptyTrash";
}

internal interface IOpenTrashRequestHandler : IRequestHandler<Source>
{
    abstract static Task IRequestHandler<Source>.Handle(Source source);
    static string IRequestHandler<Source>.Method() => "fileSystem.openTrash";
}

internal interface IDragStartRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    abstract static Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
    static string IRequestHandlerInput<Source, TInput>.Method() => "fileSystem.dragStart";
}

internal interface IShowFileInfoRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    abstract static Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
    static string IRequestHandlerInput<Source, TInput>.Method() => "fileSystem.showFileInfo";
}

internal interface IToggleHiddenFilesRequestHandler : IRequestHandler<Source>
{
    abstract static Task IRequestHandler<Source>.Handle(Source source);
    static string IRequestHandler<Source>.Method() => "fileSystem.toggleHiddenFiles";
}

internal interface IPlaceInTrashWithElevationRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    abstract static Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
    static string IRequestHandlerInput<Source, TInput>.Method() => "fileSystem.placeInTrashWithElevation";
}

internal interface IAnnotateImageRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    abstract static Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
    static string IRequestHandlerInput<Source, TInput>.Method() => "fileSystem.annotateImage";
}

/// <summary>
/// The only interfaces here carrying both a typed input and a typed result are the two dialog
/// handlers.
/// </summary>
internal interface IShowOpenFileDialogRequestHandler<TInput, TOutput>: IRequestHandlerInputOutput<Source, TInput, TOutput>
{
    abstract static Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);
    static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() => "fileSystem.showOpenFileDialog";
}

internal interface IShowSaveFileDialogRequestHandler<TInput, TOutput>: IRequestHandlerInputOutput<Source, TInput, TOutput>
{
    abstract static Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);
    static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() => "fileSystem.showSaveFileDialog";
}

[IPCHandler]
internal class DragStartRequestHandler : IDragStartRequestHandler<DragStartRequestHandler.Input>
{
    /// <summary>
    /// Returns the dispatcher operation's Task, so the request completes only after the delegate
    /// has run on the dispatcher thread, and exceptions thrown inside it surface through that Task.
    /// </summary>
    public static Task Handle(Input input, Source source)
    {
        return App.Current.Dispatcher
            .InvokeAsync(() =>
            {
                // When the caller's window is absent or not a MainWebViewWindow, nothing happens
                // and the request still succeeds.
                if (source.GetWindow() is MainWebViewWindow mainWindow)
                {
                    // Only the path strings are passed on; for input with two items, StartFileDrag
                    // receives a sequence of their two paths in order.
                    mainWindow.StartFileDrag(input.items.Select(item => item.path));
                }
            })
            .Task;
    }

    /// <summary>
    /// Expected payload: an items array whose entries each hold a path string.
    /// </summary>
    internal sealed record Input
    (
        DragItem[] items
    );

    internal sealed record DragItem
    (
        string path
    );
}
