/*
 * Statusfenster: frmWait aus TORDEREL.Customizing mit dem Text des laufenden Schritts. Es wird über
 * dem gemerkten Fenster des aktuellen Dialogs platziert (Tools.setTopLeft) und sperrt bis
 * endStatus das aufrufende Fenster.
 */
using System.Windows.Forms;

using TORDEREL.Customizing;
using Tools.MsgBoxLib;

namespace Buchungsinfo
{
    internal class frmStatus : frmWait
    {
        /// <summary>
        /// Zeigt den Text an und öffnet das Fenster, falls es noch nicht offen ist.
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
        /// Schließt das Fenster und gibt das aufrufende Fenster wieder frei.
        /// </summary>
        internal void endStatus(Form owner)
        {
            Hide(owner);
        }
    }
}
