using System.Windows.Forms;

namespace dorneVex
{
    /// <summary>
    /// The forms' message box.
    /// </summary>
    public class MessageBoxEx
    {
        public DialogResult Show(string sText)
        {
            return MessageBox.Show(sText);
        }
    }
}
