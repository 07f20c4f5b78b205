using System.IO;
using Xunit;

namespace Tests.Customizing
{
    public class IniTests
    {
        private static TestProject NewProject()
        {
            var p = new TestProject("CRW00082", "100,20,5,/daten/import");
            Directory.CreateDirectory(p.KonfigPfad);
            return p;
        }

        [Fact]
        public void ComponentIni_WriteThenRead()
        {
            var p = NewProject();
            File.Delete(p.KonfigPfad + "CRW00082.INI");

            Assert.True(p.WritePrivatePofileString("Allgemein", "Drucker", "PDF"));
            Assert.True(p.WritePrivatePofileString("Allgemein", "Drucker", "Laser"));
            Assert.True(p.WritePrivatePofileString("Export", "Pfad", "/tmp/export"));
            Assert.True(p.WritePrivatePofileString("Allgemein", "Kopien", "2"));

            Assert.Equal("Laser", p.GetPrivateProfileString("allgemein", "DRUCKER"));
            Assert.Equal("2", p.GetPrivateProfileString("Allgemein", "Kopien"));
            Assert.Equal("/tmp/export", p.GetPrivateProfileString("Export", "Pfad"));
            Assert.Equal("", p.GetPrivateProfileString("Export", "Fehlt"));
        }

        [Fact]
        public void AnyFile_DefaultsForMissingKeyOrFile_NullValueRemovesKey()
        {
            var p = NewProject();
            string file = Path.Combine(p.KonfigPfad, "andere.ini");
            File.WriteAllText(file, "; Kommentar\r\n[Liste]\r\n Spalten = \"Datum;Betrag\" \r\nBreite=12\r\n");

            Assert.Equal("Datum;Betrag", p.GetProfileString("Liste", "Spalten", "x", file));
            Assert.Equal("vorgabe", p.GetProfileString("Liste", "Fehlt", "vorgabe", file));
            Assert.Equal("vorgabe", p.GetProfileString("Fehlt", "Breite", "vorgabe", file));
            Assert.Equal("vorgabe", p.GetProfileString("Liste", "Breite", "vorgabe", file + ".fehlt"));

            Assert.True(p.WriteProfileString("Liste", "Spalten", null, file));
            Assert.Equal("weg", p.GetProfileString("Liste", "Spalten", "weg", file));
            Assert.Equal("12", p.GetProfileString("Liste", "Breite", "", file));
        }

        [Fact]
        public void LongValue_IsCutToBuffer()
        {
            var p = NewProject();
            string file = Path.Combine(p.KonfigPfad, "lang.ini");
            File.Delete(file);
            p.WriteProfileString("A", "B", new string('x', 300), file);

            Assert.Equal(255, p.GetProfileString("A", "B", "", file).Length);
        }
    }
}
