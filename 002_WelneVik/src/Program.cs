using System;
using System.Windows.Forms;
using NetHelpers;

namespace WelneVik
{
    static class Program
    {
        /// <summary>
        /// One window at a time: a second start hands its command line to the open window and exits.
        /// </summary>
        [STAThread]
        static void Main()
        {
            IntPtr hWnd = MessageHelper.FindWindow(null, Helpers.GetResourceString("IDS_RECYCLE_BIN_TITLE"));
            if (hWnd != IntPtr.Zero)
            {
                var cds = new MessageHelper.COPYDATASTRUCT
                {
                    lpData = Environment.CommandLine,
                    cbData = Environment.CommandLine.Length + 1
                };
                MessageHelper.SendMessage(hWnd, MessageHelper.WM_COPYDATA, 0, ref cds);
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
