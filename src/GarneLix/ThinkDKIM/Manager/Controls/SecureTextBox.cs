using System;
using System.Security;
using System.Windows.Forms;

namespace GarneLix.ThinkDKIM.Manager.Controls
{
    /// <summary>
    /// A text box that keeps what is typed in SecureText as well as in Text, for the calls that
    /// take a SecureString password.
    /// </summary>
    public class SecureTextBox : TextBox
    {
        public SecureString SecureText { get; set; } = new SecureString();

        protected override void OnTextChanged(EventArgs e)
        {
            SecureText.Clear();
            foreach (char c in Text)
                SecureText.AppendChar(c);

            base.OnTextChanged(e);
        }
    }
}
