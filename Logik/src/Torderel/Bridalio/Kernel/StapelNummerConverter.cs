/*
 * Builds the batch number text for the older bookkeeping format from one document batch's details
 * in a single static call. The document category chooses a two-letter batch prefix and how many
 * digits the running number gets. For category 10, the prefix also depends on subcategory and
 * batch type. The result always starts with the month and year of the fiscal month end. It is
 * followed by the prefix, the padded running number and, for a nonzero area number, a hyphenated
 * suffix.
 */
using System;

namespace Torderel.Bridalio.Kernel
{
    public sealed class StapelNummerConverter {
        #region Construction

        /// <summary>
        /// Private so the type cannot be instantiated; callers use the static ConvertFrom only.
        /// </summary>
        private StapelNummerConverter() { }

        #endregion

        /// <summary>
        /// Konvertierung FW25: 04-2007/JA03 -> DWM.BELEGDATEN[99997][1][2].WERT
        /// </summary>
        /// <param name="belegkategorie">DWM.BELEGDATEN[99961][1].WERT</param>
        /// <param name="unterkategorie">DWM.BELEGDATEN[99961][2].WERT</param>
        /// <param name="stapelart">DWM.BELEGDATEN[99961][3].WERT</param>
        /// <param name="lfdnummer">DWM.BELEGDATEN[99961][4].WERT</param>
        /// <returns>Stapelnummer für FW25 [99997][1][2]</returns>
        public static string ConvertFrom(
            Int16 belegkategorie,
            Int16 unterkategorie,
            Int32 stapelart,
            Int16 lfdnummer,
            DateTime wjmonatsende,
            Int16 bereichsnummer) {

            string stapel = "";
            // Four-digit default, kept when no case below overrides it, e.g. 3 gives "0003"; the
            // format pads but never truncates, so 12345 stays "12345".
            string fortlfd = string.Format("{0,4:0000}", lfdnummer);
            string bereich = "";

            // Unmatched categories leave the prefix empty and keep four digits, so category 99
            // with running number 3 yields "MM-yyyy/0003".
            switch (belegkategorie) {
                case 31:
                    // Umsatzsteuerbewegungen
                    stapel = "UD";
                    fortlfd = string.Format("{0,2:00}", lfdnummer);
                    break;

                case 32:
                    // Statistikwerte
                    stapel = "SV";
                    fortlfd = string.Format("{0,2:00}", lfdnummer);
                    break;

                case 33:
                    // Oposbewegungen
                    stapel = "RZ";
                    fortlfd = string.Format("{0,3:000}", lfdnummer);
                    break;

                // Only these two combinations set a prefix; any other category 10 combination
                // keeps an empty prefix and four digits.
                case 10:
                    // Buchungsstapel
                    // - Buchungsvorschläge (unterkategorie=2, stapelart=1)
                    // - Wiederkehrende Buchungen (unterkategorie=2, stapelart=1)
                    // - Opossaldenübernahmen (unterkategorie=1, stapelart=2)
                    if (unterkategorie == 2 && stapelart == 1) {
                        // Ausgewertete Belege EB ist schon enthalten
                        // - Buchungsvorschläge (unterkategorie=2, stapelart=1)
                        // - Wiederkehrende Buchungen (unterkategorie=2, stapelart=1)
                        stapel = "EB";
                        fortlfd = string.Format("{0,2:00}", lfdnummer);
                    } else if (unterkategorie == 1
                        && stapelart == 2) {
                        // Opossaldenübernahmen
                        stapel = "JA";
                        fortlfd = string.Format("{0,2:00}", lfdnummer);
                    }

                    break;

                default:
                    // ignorieren
                    break;
            }

            // [99997][1][1] Filiale
            // [99997][1][2] Stapel
            // [99997][1][3] Bonus
            // [99997][1][11] Filiale+Bereich
            // [99997][1][12] Stapel+Bereich

            if (bereichsnummer != 0) {
                bereich = string.Format("-{0}", bereichsnummer);
            }

            // Example: category 10, subcategory 1, batch type 2, running number 3, month end in
            // April 2007 and area 5 give "04-2007/JA03-5"; with area 0 the result is
            // "04-2007/JA03".
            return string.Format("{0:MM-yyyy}/{1}{2}{3}", wjmonatsende, stapel, fortlfd, bereich);
        }
    }
}
