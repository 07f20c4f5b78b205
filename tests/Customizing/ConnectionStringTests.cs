/*
 * Checks the connection strings of BioleDbConnectionStringBuilder, its copy constructor, path
 * check and setter range checks, and the SELECT texts CrwDataTable and KrDbCommandBuilder build
 * with and without field and table-name translations. Each test constructs its own objects, so the
 * tests share no state beyond the base directory.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using TORDEREL.Customizing;
using TORDEREL.Customizing.Data.BiOle;
using Xunit;

namespace Tests.Customizing
{
    public class ConnectionStringTests
    {
        /// <summary>
        /// The data path given to every builder; it has to exist, since a missing one throws
        /// FileNotFoundException.
        /// </summary>
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        [Theory]
        [InlineData(KrDatenbestand.FIBU, "CRWFIBU@Torderel")]
        [InlineData(KrDatenbestand.BILANZ, "CRWBILA@Torderel")]
        public void BioleConnectionString(KrDatenbestand bestand, string user)
        {
            // The expected password is the prefix plus today's date as yyyyMMdd, followed by the
            // sum of its character codes in at least four lowercase hex digits.
            string pwd = "CRW" + DateTime.Now.ToString("yyyyMMdd");
            pwd += pwd.Sum(c => (int)c).ToString("x4");

            // Assigning the builder to a string uses a conversion the builder type provides; the
            // result is the full connection string.
            string cnn = new BioleDbConnectionStringBuilder(100, 20, 2023, Dir, bestand);

            Assert.Equal("Provider=TORDEREL.BiOleDbProvider;Location=DataPath#" + Dir + "!KonfigPath#default!;"
                + "Data Source=bnr#100!mnr#20!jahr#2023!;User ID=" + user + ";Password=" + pwd, cnn);
        }

        [Fact]
        public void BioleBuilder_CopyKeepsBestand_MissingDataPathThrows()
        {
            var src = new BioleDbConnectionStringBuilder(100, 20, 2023, Dir, KrDatenbestand.BILANZ);
            // The copy built from src compares equal to it under the type's == operator, with the
            // same KrDatenbestand.
            Assert.True(new BioleDbConnectionStringBuilder(src) == src);
            Assert.Throws<FileNotFoundException>(() => new BioleDbConnectionStringBuilder(100, 20, 2023, Path.Combine(Dir, "fehlt"), KrDatenbestand.FIBU));
            // A builder made without arguments throws IndexOutOfRangeException on reading Berater,
            // not a default value.
            Assert.Throws<IndexOutOfRangeException>(() => new BioleDbConnectionStringBuilder().Berater);
        }

        [Fact]
        public void BuilderSetters_TakeNewValues_RejectOutOfRange()
        {
            var b = new BioleDbConnectionStringBuilder(100, 20, 2023, Dir, KrDatenbestand.FIBU);
            b.Berater = 200;
            b.Mandant = 30;
            b.Jahr = 2024;
            // The three setters feed DataSource, so it shows 200, 30 and 2024 in place of the
            // constructor's values.
            Assert.Equal("Data Source=bnr#200!mnr#30!jahr#2024!;", b.DataSource);
            var empty = new BioleDbConnectionStringBuilder();
            // Each of these values is rejected with IndexOutOfRangeException, even on a builder
            // that holds no values yet.
            Assert.Throws<IndexOutOfRangeException>(() => empty.Berater = -1);
            Assert.Throws<IndexOutOfRangeException>(() => empty.Mandant = 100000);
            Assert.Throws<IndexOutOfRangeException>(() => empty.Jahr = 10000);
        }

        /// <summary>
        /// Subclass that fills the protected translator dictionaries of CrwDataTable, which the
        /// tests cannot reach from outside.
        /// </summary>
        private class KundeTable : CrwDataTable
        {
            public KundeTable(bool translate) : base("Kunde")
            {
                Columns.Add("Nr");
                Columns.Add("Name");
                if (translate)
                {
                    // Only Nr gets a database name; Name stays untranslated and appears as it is.
                    m_FieldTranslator["Nr"] = "K_NR";
                    m_TableNameTranslator["Kunde"] = "KUNDEN";
                }
            }
        }

        [Fact]
        public void SelectCommands_WithAndWithoutTranslations()
        {
            // Without translations the columns are listed as they are; the builder and
            // CreateSelectCommand give the same text.
            Assert.Equal("SELECT Nr, Name FROM Kunde", new KrDbCommandBuilder(new KundeTable(false)).SelectCommand);
            Assert.Equal("SELECT Nr, Name FROM Kunde", new KundeTable(false).CreateSelectCommand());
            // A translated column becomes "K_NR AS Nr" and the translated table "KUNDEN AS Kunde",
            // so result columns keep the names of the DataTable.
            Assert.Equal("SELECT K_NR AS Nr, Name FROM KUNDEN AS Kunde", new KundeTable(true).CreateSelectCommand());
            // A table with no columns selects all with "*".
            Assert.Equal("SELECT * FROM Kunde", new CrwDataTable("Kunde").CreateSelectCommand());
        }
    }
}
