/*
 * Status window: frmWait from TORDEREL.Customizing with the text of the running step. It is placed
 * over the remembered window of the current dialog (Tools.setTopLeft) and locks the calling window
 * until endStatus.
 */
using System.Windows.Forms;

using TORDEREL.Customizing;
using Tools.MsgBoxLib;

namespace Buchungsinfo
{
    internal class frmStatus : frmWait
    {
        /// <summary>
        /// Shows the text and opens the window if it is not open yet.
        /// </summary>
        internal void updateStatus(Form owner, CurrentDialog cd, string text)
        {
            MsgText = text;
            if (!Visible)
            {
                Tools.setTopLeft(cd, this);
                Show(owner);
            }
            Refresh();
        }

        /// <summary>
        /// Closes the window and releases the calling window.
        /// </summary>
        internal void endStatus(Form owner)
        {
            Hide(owner);
        }
    }
}
