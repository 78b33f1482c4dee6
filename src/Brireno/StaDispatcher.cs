using System.Security.Principal;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.System.Com;
using Serilog;

namespace Brireno;

internal static class StaDispatcher
{
    internal static Dispatcher CreateDispatcher()
    {
        // Background so this worker never keeps the process alive after the main thread exits.
        Thread staThread = new Thread(Run)
        {
            IsBackground = true,
            Name = "STAWorker"
        };
        // Must be set before Start; COM and the Dispatcher on this thread rely on the STA model.
        staThread.SetApartmentState(ApartmentState.STA); // Sets the apartment model to STA
        
        AutoResetEvent ready = new(false); // `false` sets initial state to non-triggered
        // The event is passed as the thread parameter and signalled only after the Dispatcher
        // exists, so FromThread below cannot return null.
        staThread.Start(ready);
        // Wait for the STA thread to initialize its Dispatcher before we use it
        ready.WaitOne();
        ready.Dispose();
        
        // Get a reference to the Dispatcher of the STA thread
        var dispatcher = Dispatcher.FromThread(staThread)!;
        
        // We handle exceptions via the App Dispatcher
        dispatcher.UnhandledException += App.OnDispatcherUnhandledException;

        return dispatcher;
    }
    
    internal static void Run(object? parameter)
    {
        // Initialize COM for the calling thread
        var hr = PInvoke.CoInitializeEx(
            COINIT.COINIT_APARTMENTTHREADED |
            COINIT.COINIT_DISABLE_OLE1DDE
        );
        // A COM init failure is logged but not fatal; the Dispatcher still starts.
        if (hr.Failed)
        {
            var ex = Marshal.GetExceptionForHR(hr);
            Log.Error("Couldn't initialize COM: {Error}", ex?.Message);
        }
        
        // Initializing the Dispatcher for this thread also initializes the SynchronizationContext
        _ = Dispatcher.CurrentDispatcher; // `_` tells the compiler that we intentionally don't use the return value
        
        ((AutoResetEvent)parameter!).Set(); // ready is passed as the parameter to staThread.Start()
        // Blocks this thread running the message loop until the Dispatcher is shut down.
        Dispatcher.Run(); // Must be called once a Dispatcher has been initialized for a thread
    }
}
