using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Controls
{
    /// <summary>
    /// Window messages. On Windows they go to user32; elsewhere (Mono, no user32) the one message the
    /// windows send, WM_NCLBUTTONDOWN on the caption, is done in managed code: the window follows the
    /// mouse until the left button is released.
    /// </summary>
    public static class Win32
    {
        internal const int WM_NCLBUTTONDOWN = 0xA1;
        internal const int HTCAPTION = 2;

        internal static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr NativeSendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "AnimateWindow")]
        private static extern bool NativeAnimateWindow(IntPtr hWnd, int time, int flags);

        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            if (msg == WM_NCLBUTTONDOWN && wParam == HTCAPTION)
            {
                // The button may already be up when a second handler of the same click asks again.
                if ((Control.MouseButtons & MouseButtons.Left) == 0)
                    return IntPtr.Zero;
                if (!IsWindows)
                {
                    System.Windows.Forms.Form form = Control.FromHandle(hWnd) as System.Windows.Forms.Form;
                    if (form != null)
                        Track(form, (bounds, dx, dy) => new Rectangle(bounds.X + dx, bounds.Y + dy, bounds.Width, bounds.Height));
                    return IntPtr.Zero;
                }
            }
            return IsWindows ? NativeSendMessage(hWnd, msg, wParam, lParam) : IntPtr.Zero;
        }

        internal static void AnimateWindow(IntPtr hWnd, int time, int flags)
        {
            if (IsWindows && flags != 0)
                NativeAnimateWindow(hWnd, time, flags);
        }

        /// <summary>
        /// Mono leaves the native window of a form that runs a message loop as it was created (its modal loops
        /// own that state), so a form that is created disabled and enabled later stays deaf to input there.
        /// </summary>
        internal static void EnableWindow(IntPtr hWnd, bool enable)
        {
            if (!IsWindows)
                typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")?.GetMethod("EnableWindow",
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)?.Invoke(null, new object[] { hWnd, enable });
        }

        private static Timer tracking;

        /// <summary>
        /// While the left button stays down, sets the form's bounds to move(start bounds, mouse dx, dy).
        /// </summary>
        internal static void Track(System.Windows.Forms.Form form, Func<Rectangle, int, int, Rectangle> move)
        {
            if (tracking != null)
                return;
            Point start = Cursor.Position;
            Rectangle bounds = form.Bounds;
            form.Capture = true;
            tracking = new Timer { Interval = 15 };
            tracking.Tick += (s, e) =>
            {
                if ((Control.MouseButtons & MouseButtons.Left) == 0 || form.IsDisposed)
                {
                    tracking.Dispose();
                    tracking = null;
                    if (!form.IsDisposed) form.Capture = false;
                    return;
                }
                Point p = Cursor.Position;
                form.Bounds = move(bounds, p.X - start.X, p.Y - start.Y);
            };
            tracking.Start();
        }
    }
}
