/*
 * Declares what a consistency checker exposes: bool-returning readers for Vorlaeufe, for Buchungen
 * by a stapelIdArray and for BelegIDs by a vorlNrArray, the three result tables, counts of DDMS,
 * DORG and BEDI receipts, version and proxy checks, Excel export, status text and MessageBox
 * overloads with an optional owner window. Only the contract is fixed here, and the behaviour
 * comes from the implementing class.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Logik
{
    public interface IKonsistenzpruefung
    {
        System.Data.DataTable dtVorlaeufe { get; }
        System.Data.DataTable dtBuchungen { get; }
        System.Data.DataTable dtBelegIDs { get; }

        bool readVorlaeufe();

        bool readBuchungen(String[] stapelIdArray);

        bool analyseBuchungen();

        bool checkBelegIDs(IWin32Window owner);

        bool checkVersion(IWin32Window owner, string version);

        bool checkProxy(string proxy, string user, string pw);

        bool readBelegIDs(String[] vorlNrArray);

        bool exportExcel(DataGridView dgv);

        int getAnzahlDDMSBelege();

        int getAnzahlDORGBelege();

        int getAnzahlBEDIBelege();

        bool removeDORG_DDMS();

        bool isPro { get; }

        long berater { get; }
        long mandant { get; }
        long jahr { get; }
        string datenpfad { get; }

        string getStatus(int status);

        DialogResult MessageBox(string Message);

        DialogResult MessageBox(IWin32Window owner, string Message);

        DialogResult MessageBox(string Message, MessageBoxButtons inButtons, MessageBoxIcon inIcon);

        DialogResult MessageBox(IWin32Window owner, string Message, MessageBoxButtons inButtons, MessageBoxIcon inIcon);
    }
}
