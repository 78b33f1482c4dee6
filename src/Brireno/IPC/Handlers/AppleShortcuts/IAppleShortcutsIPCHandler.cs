/*
 * Declares the IPC contracts for running one Apple Shortcut and for listing all of them. Each
 * contract fixes its method-name string and leaves the static Handle abstract, so an implementing
 * type only writes Handle.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Brireno.IPC.Handlers.AppleShortcuts
{

    /// <summary>
    /// Handles request to run an Apple Shortcut.
    /// </summary>
    internal interface IRunAppleShortcutRequestHandler<TInput, TOutput> : IRequestHandlerInputOutput<Source, TInput, TOutput>
    {
        static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);
        /// <summary>
        /// Supplied as a static default, so implementers need not restate the method name.
        /// </summary>
        static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() => "appleShortcuts.runAppleShortcut";
    }

    /// <summary>
    /// Handles request to get all Apple Shortcuts.
    /// </summary>
    internal interface IGetAllAppleShortcutsRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput>
    {
        static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);
        static string IRequestHandlerOutput<Source, TOutput>.Method() => "appleShortcuts.getAllAppleShortcuts";
    }

}
