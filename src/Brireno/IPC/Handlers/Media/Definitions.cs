/*
 * Declares three media.* contracts with no input: volume down, volume up and mute toggle. Each
 * re-abstracts Handle as static abstract over Source alone and fixes Method() to its name, so
 * implementers write only the static Handle.
 */
using CommunityToolkit.Mvvm.Input;
using Brireno.InteropGen;

namespace Brireno.IPC.Handlers.Media;

internal interface ITurnVolumeDownRequestHandler : IRequestHandler<Source>
{
    static abstract Task IRequestHandler<Source>.Handle(Source source);
    static string IRequestHandler<Source>.Method() => "media.turnVolumeDown";
}

internal interface ITurnVolumeUpRequestHandler : IRequestHandler<Source>
{
    static abstract Task IRequestHandler<Source>.Handle(Source source);
    static string IRequestHandler<Source>.Method() => "media.turnVolumeUp";
}

internal interface IToggleMuteRequestHandler : IRequestHandler<Source>
{
    static abstract Task IRequestHandler<Source>.Handle(Source source);
    static string IRequestHandler<Source>.Method() => "media.toggleMute";
}
