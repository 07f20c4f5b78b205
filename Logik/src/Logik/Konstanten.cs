/*
 * String constants naming three receipt categories; as const values, they are compiled into the
 * code that uses them.
 */
using System.Windows.Forms;


namespace Logik
{
    public class Konstanten
    {
        public const string UNGEBUCHTE_BELEGE = "UNGEBUCHT";

        public const string PAPIERKORB_BELEGE = "PAPIERKORB";
        public const string GELOESCHTE_BELEGE = "GELOESCHT";
    }

}
