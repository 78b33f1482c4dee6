/*
 * Adjusts and reads the volume and mute state of the system's default playback device through the
 * Core Audio COM interfaces. Each public method gets a fresh IAudioEndpointVolume from
 * GetAudioEndpoint, acts on it, and releases it in a finally block, so no COM object is held
 * between calls. When no endpoint is available, TurnUp and TurnDown throw, SetTo does nothing, and
 * ToggleMute returns false.
 */
using System;
using System.Runtime.InteropServices;

using Serilog;

using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Media.Audio;
using Windows.Win32.Media.Audio.Endpoints;
using Windows.Win32.System.Com;

namespace Brireno.HostAPI;

internal static class VolumeControl
{
    /// <summary>
    /// One step is 5% of the 0-to-1 scalar range the endpoint uses.
    /// </summary>
    private const float VolumeStep = 0.05f;

    internal static float TurnUp()
    {
        var audioEndpoint = GetAudioEndpoint();
        if (audioEndpoint == null)
        { 
            throw new Exception("No audio endpoint found");
        }
        try
        {
            var volume = GetVolume(audioEndpoint);
            // Clamping keeps the result in range; for example, 0.98 plus 0.05 becomes 1.0. The
            // caller receives this clamped value.
            var normalizedLevel = Math.Clamp(volume + VolumeStep, 0f, 1f);

            SetVolume(audioEndpoint, normalizedLevel);

            return normalizedLevel;
        }
        finally
        {
            Marshal.ReleaseComObject(audioEndpoint);
        }
    }

    internal static float TurnDown()
    {
        var audioEndpoint = GetAudioEndpoint();
        if (audioEndpoint == null)
        {
            throw new Exception("No audio endpoint found");
        }
        try
        {
            var volume = GetVolume(audioEndpoint);
            // For example, 0.03 minus 0.05 clamps to 0, which is the value returned.
            var normalizedLevel = Math.Clamp(volume - VolumeStep, 0f, 1f);

            SetVolume(audioEndpoint, normalizedLevel);

            return normalizedLevel;
        }
        finally
        {
            Marshal.ReleaseComObject(audioEndpoint);
        }
    }

    internal static void SetTo(float volume)
    {
        var audioEndpoint = GetAudioEndpoint();
        if (audioEndpoint == null)
        {
            return;
        }
        try
        {
            // The input is a percentage, so 40 becomes 0.4. Values outside 0 to 100 end up clamped
            // by SetVolume.
            var normalizedLevel = volume * 0.01f;

            SetVolume(audioEndpoint, normalizedLevel);
        }
        finally
        {
            Marshal.ReleaseComObject(audioEndpoint);
        }
    }

    internal static bool ToggleMute()
    {
        var audioEndpoint = GetAudioEndpoint();
        if (audioEndpoint == null)
        {
            return false;
        }
        try
        {
            audioEndpoint.GetMute(out BOOL isMuted);
            audioEndpoint.SetMute(!isMuted, Guid.Empty);

            // Returns the new mute state, where true means muted after the call.
            return !isMuted;
        }
        finally
        {
            Marshal.ReleaseComObject(audioEndpoint);
        }
    }

    private static float GetVolume(IAudioEndpointVolume endpoint)
    {
        endpoint.GetMasterVolumeLevelScalar(out float normalizedLevel);
        return normalizedLevel;
    }

    private static void SetVolume(IAudioEndpointVolume endpoint, float normalizedLevel)
    {
        // Every write passes through this clamp, so callers may hand in values outside 0 to 1.
        normalizedLevel = Math.Clamp(normalizedLevel, 0f, 1f);
        endpoint.SetMasterVolumeLevelScalar(normalizedLevel, Guid.Empty);
    }

    /// <summary>
    /// Activates the volume interface on the default render device for the console role. The
    /// enumerator and the device are released here in every case, and the caller owns the returned
    /// endpoint and must release it. Any failure logs a warning and returns null.
    /// </summary>
    private static IAudioEndpointVolume GetAudioEndpoint()
    {
        if (PInvoke.CoCreateInstance<IMMDeviceEnumerator>(
             typeof(MMDeviceEnumerator).GUID,
             null,
             CLSCTX.CLSCTX_INPROC_SERVER,
             out var deviceEnumerator
             ).Failed)
        {
            Log.Warning("Couldn't get IMMDeviceEnumerator!");
            return null;
        }

        try
        {
            deviceEnumerator.GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eConsole, out var defaultDevice);
            if (defaultDevice == null)
            {
                Log.Warning("Couldn't get default audio endpoint!");
                return null;
            }

            try
            {
                defaultDevice.Activate(typeof(IAudioEndpointVolume).GUID, CLSCTX.CLSCTX_INPROC_SERVER, null, out object o);
                IAudioEndpointVolume ep = o as IAudioEndpointVolume;
                if (ep != null)
                {
                    return ep;
                }
            }
            finally
            {
                Marshal.ReleaseComObject(defaultDevice);
            }
        }
        finally
        {
            Marshal.ReleaseComObject(deviceEnumerator);
        }

        Log.Warning("Couldn't get IAudioEndpointVolume!");
        return null;
    }
}
