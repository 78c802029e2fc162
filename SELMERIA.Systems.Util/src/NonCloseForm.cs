using System;
using System.Windows.Forms;

namespace SELMERIA.Systems.Util
{
    /// <summary>
    /// A form that the user cannot close: closing it by the user (title-bar close button, Alt+F4)
    /// only hides it, so it can be shown again and reloaded. Closing it from code (Close() by the
    /// program, application exit, owner closing) closes it.
    /// </summary>
    /// <remarks>
    /// FormClosingEventArgs.CloseReason is UserClosing for Close() from code as well, so the user's
    /// close is told apart by the WM_SYSCOMMAND/SC_CLOSE message it starts with. The WM_CLOSE that
    /// follows it (from the default handling on Windows, from the window system driver on Mono)
    /// is then cancelled.
    /// </remarks>
    public class NonCloseForm : Form
    {
        const int WM_SYSCOMMAND = 0x0112;
        const int SC_CLOSE = 0xF060;

        /// <summary>
        /// Refreshes the form's contents; derived forms override it.
        /// </summary>
        public virtual void Reload()
        {
        }

        bool mClosedByUser;

        protected override void WndProc(ref Message aMsg)
        {
            if (aMsg.Msg == WM_SYSCOMMAND && (aMsg.WParam.ToInt32() & 0xFFF0) == SC_CLOSE)
                mClosedByUser = true;
            base.WndProc(ref aMsg);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (mClosedByUser && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            mClosedByUser = false;
            base.OnFormClosing(e);
        }
    }
}
