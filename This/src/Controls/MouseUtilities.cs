using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace This.Controls
{
    /// <summary>
    /// Reads the pointer position from the system, which also works during a drag and drop, when
    /// WPF's Mouse.GetPosition is not updated.
    /// </summary>
    internal static class MouseUtilities
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct Win32Point
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(ref Win32Point pt);

        /// <summary>
        /// Position on the screen, in device pixels.
        /// </summary>
        public static Point GetMousePosition()
        {
            var point = new Win32Point();
            GetCursorPos(ref point);
            return new Point(point.X, point.Y);
        }

        /// <summary>
        /// Position relative to the given visual.
        /// </summary>
        public static Point GetMousePosition(Visual relativeTo)
        {
            return relativeTo.PointFromScreen(GetMousePosition());
        }
    }
}
