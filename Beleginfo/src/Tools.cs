/*
 * Helpers of the Buchungssatz-Anzeige: the status window while data is read, the temp-table
 * cache, the data paths of the classic route from the parameter file, the placement of the result
 * window, the help file and the "do not show again" flags of the session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Logik;
using TORDEREL.Customizing;

namespace Beleginfo
{
    # region class Tools
    internal class Tools
    {
        /// <summary>Section and keys of the data paths in the parameter file</summary>
        private const string INI_SECTION = "Datenpfade";
        private const string INI_STANDARD = "Standard";
        private const string INI_PFAD = "Pfad";

        /// <summary>Status window, created by setStatus and dropped by terminateStatus</summary>
        private static frmWait m_frmWait;

        // Messages the user switched off for this session
        internal static bool bShowKeinDatum = true;
        internal static bool bShowDatenpfadAuswahl = true;
        internal static bool bShowDatenpfadNichtGefunden = true;
        internal static bool bFirstCycle = true;

        #region Status

        /// <summary>
        /// Shows sText in the status window over the form that holds ctrl.
        /// </summary>
        internal static void setStatus(Control ctrl, string sText)
        {
            if (m_frmWait == null || m_frmWait.IsDisposed)
            {
                m_frmWait = new frmWait();
            }
            m_frmWait.MsgText = sText;
            m_frmWait.Show(ctrl.FindForm());
        }

        internal static void endStatus(Control ctrl)
        {
            if (m_frmWait != null && !m_frmWait.IsDisposed)
            {
                m_frmWait.Hide(ctrl.FindForm());
            }
        }

        internal static void terminateStatus(Control ctrl)
        {
            if (m_frmWait != null)
            {
                endStatus(ctrl);
                m_frmWait.Dispose();
                m_frmWait = null;
            }
        }

        #endregion

        /// <summary>
        /// Drops the rows of one parameter and data path from the temp tables, so that they are read
        /// again from the database.
        /// </summary>
        internal static void removeOB(DataSetKaReWe dsTemp, string sParameter, string sDatenpfad)
        {
            foreach (DataTable dt in new DataTable[] { dsTemp.VerwaltITemp, dsTemp.MadMpdTemp, dsTemp.BuchungZusatzinfoTemp, dsTemp.EinzelbuchungTemp })
            {
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    if (dt.Rows[i]["Parameter"].ToString().Equals(sParameter)
                        && dt.Rows[i]["Datenpfad"].ToString().Equals(sDatenpfad))
                    {
                        dt.Rows.RemoveAt(i);
                    }
                }
            }
        }

        #region Datenpfade

        /// <summary>
        /// Default data path of the classic route from the parameter file, or "" when none is set.
        /// </summary>
        internal static string getDatapath()
        {
            string sDatenpfad = "";
            try
            {
                KaReWe kaReWe = new KaReWe(COMControl.KOMP_ID, COMControl.KOMP_NAME, "0,0,0,");
                sDatenpfad = kaReWe.GetProfileString(INI_SECTION, INI_STANDARD, "", getIniFile(kaReWe));
            }
            catch
            {
            }
            return sDatenpfad;
        }

        /// <summary>
        /// All data paths of the classic route (keys Pfad1, Pfad2, ... of the parameter file), or
        /// null when the file cannot be read.
        /// </summary>
        internal static string[] getDatenpfade()
        {
            List<string> datenpfade = new List<string>();
            try
            {
                KaReWe kaReWe = new KaReWe(COMControl.KOMP_ID, COMControl.KOMP_NAME, "0,0,0,");
                string sIniFile = getIniFile(kaReWe);
                string sDatenpfad = kaReWe.GetProfileString(INI_SECTION, INI_PFAD + "1", "", sIniFile);
                while (sDatenpfad.Length > 0)
                {
                    datenpfade.Add(sDatenpfad);
                    sDatenpfad = kaReWe.GetProfileString(INI_SECTION, INI_PFAD + (datenpfade.Count + 1).ToString(), "", sIniFile);
                }
            }
            catch
            {
                return null;
            }
            return datenpfade.ToArray();
        }

        /// <summary>
        /// Parameter file, as COMControl computes it: the configuration path plus iniFilename.
        /// </summary>
        private static string getIniFile(CrwProject crwProject)
        {
            return Path.Combine(crwProject.KonfigPfad, Properties.Settings.Default.iniFilename);
        }

        #endregion

        /// <summary>
        /// Centres the form on the point saved when the result window was last closed.
        /// </summary>
        internal static void setTopLeft(Form frm)
        {
            frm.StartPosition = FormStartPosition.Manual;
            frm.Left = Properties.Settings.Default.WindowCenterX - frm.Width / 2;
            frm.Top = Properties.Settings.Default.WindowCenterY - frm.Height / 2;
        }

        internal static void showHelpFile(Form frm)
        {
            Help.ShowHelp(frm, Path.Combine(getCurrentDir(), COMControl.HELP_FILE));
        }

        /// <summary>
        /// Folder this assembly was loaded from (also when the runtime shadow-copies it), or "" when
        /// it cannot be found.
        /// </summary>
        internal static string getCurrentDir()
        {
            string strRet = "";
            try
            {
                strRet = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            }
            catch
            {
            }
            return strRet;
        }
    }
    # endregion
}
