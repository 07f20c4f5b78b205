/*
 * Tests KaReWe's data path lookup, its reading of service-provider bookings that link a receipt
 * id, its fiscal-year search getWJ and its building of booking rows from temp tables. Read fiscal
 * years are cached in the static readYears, keyed by data path, Berater, Mandant and fiscal-year
 * begin, so tests clear it before reading and again at the end. A read starts with the year given
 * and walks other years of the client; the cache means a year is read once until cleared.
 */
using System;
using System.Linq;
using Logik;
using Xunit;

namespace Tests.Logik
{
    /// <summary>
    /// Job 4: KaReWe on the service-provider route (tests/data/serviceprovider.xml) and on its temp
    /// tables. KaReWe keeps its state in static fields, so these tests share one collection.
    /// </summary>
    [Collection("KaReWe")]
    public class KaReWeTests
    {
        /// <summary>
        /// Guid2022 is linked to a 2022 booking of client 10001; Guid2023 to booking 101/1 of 2023,
        /// as the removal below shows.
        /// </summary>
        private const string Guid2022 = "9B2D6C10-1E4F-4A7B-8C3D-5E6F7A8B9C0D";
        private const string Guid2023 = "6FA459EA-EE8A-3CA4-894E-DB77E160355E";

        /// <summary>
        /// Year-form parameter: Berater 29098, Mandant 10001, year 2023, data path DATEN1.
        /// </summary>
        private static KaReWe create()
        {
            return new KaReWe("CRW00082", "Belegauskunft", "29098,10001,2023,DATEN1");
        }

        [Fact]
        public void Job4_DataPathsAndBookingsYearByYear()
        {
            Assert.Equal("DATEN1", KaReWe.getCurrentDataPathPro("29098", "10001"));
            KaReWe k = create();
            Assert.Equal(new long[] { 29098, 10001, 2023 }, new[] { k.berater, k.mandant, k.jahr });
            // Returns two paths for the client, both DATEN1.
            Assert.Equal(new[] { "DATEN1", "DATEN1" }, KaReWe.getDataPathPro("29098", "10001"));

            // The receipt is linked in 2022 only: 2023 is read first and gives nothing.
            KaReWe.readYears.Clear();
            // Reading starts with 2023, which holds no booking for Guid2022; the row comes from
            // 2022, and both years end up cached.
            k.readServiceProviderData("DATEN1", "29098", "10001", Guid2022, "2023", KaReWe.getClientListDataSet(), true);
            DataSetKaReWe.BuchungOutputDataTable output = k.dataSetKaReWe.BuchungOutput;
            Assert.Equal(1, output.Count);
            Assert.Equal("12-2022/0012", output[0].Stapel);
            Assert.Equal(3400, output[0].Konto);
            Assert.Equal(70001, output[0].Gegenkonto);
            Assert.Equal("595,00", output[0].Umsatz);
            Assert.Equal("BEDI", output[0].Belegsystem);
            // Keys are "path;Berater;Mandant;begin" with the begin as yyyyMMdd.
            Assert.Equal(new[] { "DATEN1;29098;10001;20220101", "DATEN1;29098;10001;20230101" }, KaReWe.readYears.Keys.OrderBy(y => y));

            // A cached year is not read again: without its booking the link gives no row.
            DataSetServiceProvider cached = KaReWe.readYears["DATEN1;29098;10001;20230101"];
            // Removing booking 101/1 from the cached 2023 data lets the next read tell cache from
            // source: no row means the cache was used.
            cached.Primanota.Rows.Remove(cached.Primanota.Rows.Cast<DataSetServiceProvider.PrimanotaRow>().First(r => r.StapelId == 101 && r.BelegId == 1));
            k.readServiceProviderData("DATEN1", "29098", "10001", Guid2023, "2023", KaReWe.getClientListDataSet(), true);
            Assert.Equal(0, k.dataSetKaReWe.BuchungOutput.Count);
            KaReWe.readYears.Clear();
            // After clearing, 2023 is read again from the source and the booking is back.
            k.readServiceProviderData("DATEN1", "29098", "10001", Guid2023, "2023", KaReWe.getClientListDataSet(), true);
            Assert.Equal("12-2023/0001", k.dataSetKaReWe.BuchungOutput[0].Stapel);
            KaReWe.readYears.Clear();
        }

        [Fact]
        public void Job4_ServiceProviderDebitBookingShowsS()
        {
            KaReWe.getCurrentDataPathPro("29098", "10001");
            KaReWe k = create();
            KaReWe.readYears.Clear();
            k.readServiceProviderData("DATEN1", "29098", "10001", Guid2023, "2023", KaReWe.getClientListDataSet(), true);
            Assert.Equal(1, k.dataSetKaReWe.BuchungOutput.Count);
            Assert.Equal("S", k.dataSetKaReWe.BuchungOutput[0].SH);
            KaReWe.readYears.Clear();
        }

        [Fact]
        public void Job4_CachedYearServesOnlyItsClientAndPath()
        {
            // Client 10001 (DATEN1) and client 10003 (DATEN4) both have the fiscal year 20220101.
            KaReWe k = create();
            KaReWe.readYears.Clear();
            KaReWe.getDataPathPro("29098", "10001");
            // This caches the 2022 data of client 10001 in DATEN1.
            k.readServiceProviderData("DATEN1", "29098", "10001", Guid2022, "2022", KaReWe.getClientListDataSet(), true);
            Assert.Equal(1, k.dataSetKaReWe.BuchungOutput.Count);

            KaReWe.getDataPathPro("29098", "10003");
            k.readServiceProviderData("DATEN4", "29098", "10003", Guid2022, "2022", KaReWe.getClientListDataSet(), true);
            // Client 10003 has the same fiscal-year begin but another client and path, so it gets
            // its own cache entry and does not see 10001's receipt.
            Assert.Equal(0, k.dataSetKaReWe.BuchungOutput.Count);
            k.readServiceProviderData("DATEN4", "29098", "10003", "D2A7F1C4-5B3E-4F60-9A21-7C8D9E0F1A2B", "2022", KaReWe.getClientListDataSet(), true);
            Assert.Equal("12-2022/0006", k.dataSetKaReWe.BuchungOutput[0].Stapel);
            KaReWe.readYears.Clear();
        }

        [Fact]
        public void Job4_GetWJMatchesDateThenWalksYears()
        {
            DataSetKaReWe orig = new DataSetKaReWe();
            orig.VerwaltI.AddVerwaltIRow(1, "Muster", 1, 2, 2022, new DateTime(2022, 7, 1));
            orig.VerwaltI.AddVerwaltIRow(1, "Muster", 1, 2, 2023, new DateTime(2023, 7, 1));
            orig.VerwaltI.AddVerwaltIRow(2, "Andere", 1, 3, 2021, new DateTime(2021, 1, 1));
            DataSetKaReWe temp = new DataSetKaReWe();
            // Copies the fiscal years into the temp table under P1 and PFAD, the keys getWJ reads
            // with.
            KaReWe.updateVerwaltITemp(orig.VerwaltI, temp.VerwaltITemp, "P1", "PFAD");

            KaReWe k = create();
            // Clears what getWJ kept from earlier calls, and IsCompleted is reset, so this test
            // starts clean.
            k.clearWJDictionary();
            k.IsCompleted = false;
            // 15.03.2023 lies in the fiscal year that began on 01.07.2022.
            Assert.Equal("2022", k.getWJ(temp, "PFAD", "1", "2", "15.03.2023"));
            // No temp set is passed; 15.08.2023 lies after the 01.07.2023 begin, so 2023 comes
            // back from what the first call kept.
            Assert.Equal("2023", k.getWJ(null, "PFAD", "1", "2", "15.08.2023"));

            string[] walk = new string[3];
            for (int i = 0; i < walk.Length; i++)
            {
                // CheckAllWJ is set before every call; each such call gives the client's next
                // fiscal year, 2022 then 2023, then "-1" once none is left.
                k.CheckAllWJ = true;
                walk[i] = k.getWJ(null, "PFAD", "1", "2", "15.08.2023");
            }
            Assert.Equal(new[] { "2022", "2023", "-1" }, walk);
            // Running out of years also sets IsCompleted, which is reset so later tests see it
            // false.
            Assert.True(k.IsCompleted);
            k.IsCompleted = false;
        }

        [Fact]
        public void Job4_UpdateBuchungenFromTempTables()
        {
            DataSetKaReWe orig = new DataSetKaReWe();
            // A client without fiscal-year end: the temp row gets begin plus one year less a day.
            DataSetKaReWe.MadMpdRow mad = (DataSetKaReWe.MadMpdRow)orig.MadMpd.NewRow();
            mad["NameKurz"] = "Muster";
            mad["BeginnWJ"] = new DateTime(2023, 1, 1);
            mad["BasisWkz"] = "EUR";
            orig.MadMpd.Rows.Add(mad);
            // Only booking 5 of batch 0001 gets a receipt link; booking 6 has none and must not
            // appear in the output.
            orig.BuchungZusatzinfo.AddBuchungZusatzinfoRow("0001", 5, "BEDI \"" + Guid2023 + "\"", -1, -1, "");
            orig.Einzelbuchung.AddEinzelbuchungRow("0001", 5, 100m, "H", 1200, 8400, new DateTime(2023, 3, 15), "RE-1", "Ware", "", "", "", "",
                0m, 0m, "USD", "RE", "", 120m, 1900, "", "1.2", -1, -1, "");
            orig.Einzelbuchung.AddEinzelbuchungRow("0001", 6, 50m, "S", 1200, 8400, new DateTime(2023, 3, 16), "RE-2", "Ware", "", "", "", "",
                0m, 0m, "EUR", "RE", "", 50m, 0, "", "", -1, -1, "");

            DataSetKaReWe temp = new DataSetKaReWe();
            KaReWe.updateMadMpdTemp(orig.MadMpd, temp.MadMpdTemp, "P1", "PFAD");
            KaReWe.updateBuchungsZusatzInfoTemp(orig.BuchungZusatzinfo, temp.BuchungZusatzinfoTemp, "P1", "PFAD");
            KaReWe.updateEinzelbuchungTemp(orig.Einzelbuchung, temp.EinzelbuchungTemp, "P1", "PFAD");
            // The client row had no fiscal-year end: 01.01.2023 plus one year less a day gives
            // 31.12.2023.
            Assert.Equal(new DateTime(2023, 12, 31), temp.MadMpdTemp[0].EndeWJ);

            KaReWe k = create();
            Assert.True(k.updateBuchungen(temp, "P1", "PFAD", Guid2023, "15.03.2023"));
            DataSetKaReWe.BuchungOutputDataTable output = k.dataSetKaReWe.BuchungOutput;
            Assert.Equal(1, output.Count);
            // Umsatz "120,00" and WKZ come from the foreign-currency columns, BasiswUmsatz
            // "100,00" from the amount in the client's base currency EUR.
            Assert.Equal(5, output[0].Nr);
            Assert.Equal("USD", output[0].WKZ);
            Assert.Equal("H", output[0].SH);
            Assert.Equal("120,00", output[0].Umsatz);
            // The rate 1900 is in hundredths: 1900 / 100 gives 19,00%, written with a leading
            // space; the rate text "1.2" shows as "1,2".
            Assert.Equal(" Steuersatz: 19,00%", output[0].EUInformationen);
            Assert.Equal("EUR", output[0].BasisWKZ);
            Assert.Equal("100,00", output[0].BasiswUmsatz);
            Assert.Equal("1,2", output[0].Kurs);
            Assert.Equal("BEDI", output[0].Belegsystem);
        }
    }
}
