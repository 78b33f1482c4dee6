/*
 * Flips the first Bluetooth radio's state. If it is on it is turned off, and any other state is
 * turned on.
 */
using Serilog;
using Windows.Devices.Radios;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class ToggleBluetoothRequestHandler : IToggleBluetoothRequestHandler
{
    public static async Task Handle(Source _)
    {
        try
        {
            var radios = await Radio.GetRadiosAsync();
            // Only the first radio of the Bluetooth kind is used, and having none is an error.
            var bluetooth = radios.FirstOrDefault(r => r.Kind == RadioKind.Bluetooth) ??
                            throw new Exception("Failed to toggle bluetooth, radio not found");

            // Off, Disabled and Unknown all count as "not On", so each of them requests On.
            var newState = bluetooth.State == RadioState.On ? RadioState.Off : RadioState.On;
            var result =
                await bluetooth
                    .SetStateAsync(newState);

            // Any access status other than Allowed counts as a failure.
            if (result != RadioAccessStatus.Allowed)
            {
                Log.Error("Error toggling Bluetooth");
                throw new Exception("Failed to toggle bluetooth");
            }
        }
        catch (Exception e)
        {
            // The catch also takes the exceptions thrown above. Every failure is logged with its
            // exception and surfaced under one message.
            Log.Error(e, "Error toggling Bluetooth");
            throw new Exception("Failed to toggle bluetooth");
        }
    }
}
