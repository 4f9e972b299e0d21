/*
 * Brings a WPF window to the foreground with User32 calls, switching only when another window is
 * in front; the handle is zero until the window has been shown.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace DigitalTwin {
    public static class WindowTopUtil {

        [DllImport("User32.dll")]
        private static extern bool SwitchToThisWindow(IntPtr a_hwnd, bool a_f_unknown);
        [DllImport("User32.dll")]
        private static extern IntPtr GetForegroundWindow();

        public static void MakeWindowTop(System.Windows.Window window) {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            if (GetForegroundWindow() != hwnd){
                SwitchToThisWindow(hwnd, false);
            }
        }
    }
}
