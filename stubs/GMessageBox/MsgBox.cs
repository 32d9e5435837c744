// Stand-in for the maker's message box library (GMessageBox), which can't be had here: in its
// plainest working form, the standard Windows Forms message box.
using System.Windows.Forms;

namespace GMessageBox
{
    public static class MsgBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
                                        MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
    }
}
