/*
 * Places forms using pixel values. customizeWindow applies an explicit rectangle only if it is
 * plausible. setTopLeft centres a form over a rectangle stored in the user settings, where the
 * default of -1 means nothing was saved and the form stays where Windows Forms puts it. Both
 * methods set StartPosition to Manual before writing coordinates, so the values are used when the
 * form is shown.
 */
using System.Windows.Forms;
using System.Resources;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Drawing.Imaging;
using MsgBoxLib = Tools.MsgBoxLib;

namespace Buchungsinfo {
    # region class Tools
    internal class Tools
    {
        /// <summary>
        /// A null form is ignored. A negative position or a zero or negative size skips the
        /// placement, but Refresh still runs.
        /// </summary>
        internal static void customizeWindow(Form frm, int iLeft, int iTop, int iWidth, int iHeight)
        {
            if (frm != null)
            {
                if (iLeft >= 0 &&
                    iTop >= 0 &&
                    iWidth > 0 &&
                    iHeight > 0)
                {
                    frm.StartPosition = FormStartPosition.Manual;

                    frm.Left = iLeft;
                    frm.Top = iTop;
                    frm.Width = iWidth;
                    frm.Height = iHeight;
                }

                frm.Refresh();
            }
        }

        /// <summary>
        /// Übernimmt die aktuellen Parameter für das Linke äußere Eck der Form ('Left' und 'Top').
        /// </summary>
        internal static void setTopLeft(MsgBoxLib.CurrentDialog cd, Form frm)
        {
            // gemerkte Werte holen, also gemerkte Pixel (links, oben, breite, höhe)

            // jetzt übernehemn, also den Rechteck (links, oben) wie gemeldet übernehmen, also links und oben übernehmen 
            // dies jedoch abhängig vom aktuellen Dialog

            if (cd == MsgBoxLib.CurrentDialog.VorlaeufeView)
            {
                // A value below zero, such as the default -1, returns before anything changes, so
                // Refresh is skipped as well.
                if (Properties.Settings.Default.VorlaeufeLeft < 0 ||
                    Properties.Settings.Default.VorlaeufeTop < 0 ||
                    Properties.Settings.Default.VorlaeufeWidth < 0 ||
                    Properties.Settings.Default.VorlaeufeHeight < 0)
                {
                    return;
                }

                frm.StartPosition = FormStartPosition.Manual;
                // Example: with VorlaeufeLeft 100, VorlaeufeWidth 800 and a form 300 wide, Left =
                // 400 + 100 - 150 = 350. Integer division drops odd halves.
                frm.Left = Properties.Settings.Default.VorlaeufeWidth / 2 + Properties.Settings.Default.VorlaeufeLeft - frm.Width / 2;
                frm.Top = Properties.Settings.Default.VorlaeufeHeight / 2 + Properties.Settings.Default.VorlaeufeTop - frm.Height / 2;

            }
            else
            {
                // Every other dialog combines the Vorlaeufe left and top with the Buchungen width
                // and height, so all four must have been stored.
                if (Properties.Settings.Default.VorlaeufeLeft < 0 ||
                    Properties.Settings.Default.VorlaeufeTop < 0 ||
                    Properties.Settings.Default.BuchungenWidth < 0 ||
                    Properties.Settings.Default.BuchungenHeight < 0)
                {
                    return;
                }

                frm.StartPosition = FormStartPosition.Manual;
                frm.Left = Properties.Settings.Default.BuchungenWidth / 2 + Properties.Settings.Default.VorlaeufeLeft - frm.Width / 2;
                frm.Top = Properties.Settings.Default.BuchungenHeight / 2 + Properties.Settings.Default.VorlaeufeTop - frm.Height / 2;

            }

            frm.Refresh();

        }
    }
    # endregion
}
