/*
 * Produces the provider, user and location segments of an OLE DB connection string for either the
 * bookkeeping or the balance-sheet dataset, each segment ending in a semicolon. Advisor, client,
 * year and data path are handed to the base builder, while the dataset choice decides only the
 * user ID.
 */
using System;
using System.Text;

namespace TORDEREL.Customizing.Data.BiOle
{
    /// <summary>
    /// BiOle-Connection-String für Datenbank FIBU oder Bilanz
    /// CRWFIBU@Torderel bzw. CRWBILA@Torderel als Userid.
    /// </summary>
    public sealed class BioleDbConnectionStringBuilder : KrDbConnectionStringBuilder
    {
        #region Properties

        KrDatenbestand m_Bestand;
        
        public KrDatenbestand Bestand
        {
            get { return m_Bestand; }
            set { m_Bestand = value; }
        }
        
        #endregion

        #region Methoden
        
        public BioleDbConnectionStringBuilder()
            : base()
        {
            m_Bestand = KrDatenbestand.FIBU;
        }

        public BioleDbConnectionStringBuilder(Int64 inBerater, Int64 inMandant, Int64 inJahr, String inDatenpfad, KrDatenbestand inDatenbestand)
            : base(inBerater, inMandant, inJahr, inDatenpfad)
        {
            m_Bestand = inDatenbestand;
        }

        /// <summary>
        /// Copies the four base values from any builder, but takes over the dataset only from
        /// another BiOle builder; any other source falls back to FIBU.
        /// </summary>
        public BioleDbConnectionStringBuilder(KrDbConnectionStringBuilder inKrDbCSB)
            : base(inKrDbCSB.Berater, inKrDbCSB.Mandant, inKrDbCSB.Jahr, inKrDbCSB.Datenpfad)
        {
            if (inKrDbCSB is BioleDbConnectionStringBuilder)
            {
                m_Bestand = (inKrDbCSB as BioleDbConnectionStringBuilder).m_Bestand;
            }
            else
            {
                m_Bestand = KrDatenbestand.FIBU;
            }
        }

        protected override string getProvider()
        {
            return "Provider=TORDEREL.BiOleDbProvider;";
        }

        protected override string getUserID()
        {
            StringBuilder tmpSBUID = new StringBuilder("User ID=");
            // Only FIBU and BILANZ map to a user, so a value cast from an undefined integer throws
            // instead of producing a string without a user.
            switch (m_Bestand)
            {
                case KrDatenbestand.FIBU:
                    {
                        tmpSBUID.Append("CRWFIBU@Torderel");
                        break;
                    }
                case KrDatenbestand.BILANZ:
                    {
                        tmpSBUID.Append("CRWBILA@Torderel");
                        break;
                    }
                default:
                    {
                        throw new IndexOutOfRangeException();
                    }
            }
            // For BILANZ the result is "User ID=CRWBILA@Torderel;".
            tmpSBUID.Append(";");
            return tmpSBUID.ToString();
        }

        protected override string getLocation()
        {
            // Location=DataPath#C:\ProgramData\TORDEREL_2016\DWSystem640\Daten!KonfigPath#default!;
            StringBuilder tmpSBLoc = new StringBuilder("Location=");
            // The data path is inserted exactly as given, so the path C:\Daten yields
            // "Location=DataPath#C:\Daten!KonfigPath#default!;".
            tmpSBLoc.Append("DataPath#");
            tmpSBLoc.Append(Datenpfad);
            tmpSBLoc.Append("!");
            tmpSBLoc.Append("KonfigPath#default!");
            tmpSBLoc.Append(";");
            return tmpSBLoc.ToString();
        }

        // cast this type to a string
        static public implicit operator string(BioleDbConnectionStringBuilder that)
        {
            // Lets the builder be passed wherever a string is expected and returns its ToString
            // result; a null builder throws a NullReferenceException here.
            return that.ToString();
        }
        #endregion
    }

    public enum KrDatenbestand
    {
        /// <summary>
        /// CRW-Zugriff BISKORE.SYS1 FIBU2
        /// </summary>
        FIBU,
        /// <summary>
        /// CRW-Zugriff mit BILA2
        /// </summary>
        BILANZ,
        Buchhaltung = FIBU,
        Original = FIBU
    }

}
