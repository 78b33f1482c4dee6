/*
 * Serves window.resizeTo calls from page script through COM by resizing the host window.
 */
using System;
using System.Runtime.InteropServices;
using Serilog;

namespace Brireno
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class WebViewResizer
    {
        private readonly WebViewWindow _webviewWindow;
        /// <summary>
        /// Differences up to 1.3 on an axis are ignored. For example, a width of 800 with a request
        /// for 801 stays unchanged, while 802 is applied.
        /// </summary>
        private const double SizeTolerance = 1.3;

        public WebViewResizer(WebViewWindow webviewWindow)
        {
            _webviewWindow = webviewWindow;
        }

        public void ResizeTo(double width, double height)
        {
            Log.Information("window.resizeTo was called: {Width} x {Height}", width, height);
            bool positionChanged = false;
            
            if (Math.Abs(_webviewWindow.Width - width) > SizeTolerance)
            {
                positionChanged = true;
                _webviewWindow.Width = width;
            }
            if (Math.Abs(_webviewWindow.Height - height) > SizeTolerance)
            {
                positionChanged = true;
                _webviewWindow.Height = height;
            }

            // A HUD window recomputes its position after any applied size change. A call within
            // tolerance on both axes changes nothing.
            if (positionChanged)
            {
                // If we're a custom HUD window, we need to update the position
                if (_webviewWindow is HUDWindow hudWindow)
                {
                    hudWindow.UpdatePosition(true);
                }
            }
        }
    }
}
