/*
 * Two value records: a monitor's bounds with its DPI, and a point with a centered flag.
 */
using System.Drawing;

namespace Brireno;

internal record struct MonitorInfo(Rectangle Rectangle, double Dpi);

internal record struct PositionInfo(System.Drawing.Point Position, bool IsCentered);
