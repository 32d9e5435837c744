using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WelneVik
{
    /// <summary>
    /// Hands a command line from a second start of the program to the window that is already open,
    /// through WM_COPYDATA, and brings that window forward.
    /// </summary>
    public static class MessageHelper
    {
        public const int WM_COPYDATA = 0x004A;

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(int hWnd);

        /// <summary>
        /// A minimised window comes back to its normal size.
        /// </summary>
        public static void Restore(Form form)
        {
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
        }
    }
}
