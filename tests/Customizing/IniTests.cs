/*
 * Writes and reads INI values through CrwProject's profile methods, once in the component's own
 * file and once in a named file.
 */
using System.IO;
using Xunit;

namespace Tests.Customizing
{
    public class IniTests
    {
        private static TestProject NewProject()
        {
            var p = new TestProject("CRW00082", "100,20,5,/daten/import");
            // KonfigPfad need not exist yet; it is created so the INI files can be written there.
            Directory.CreateDirectory(p.KonfigPfad);
            return p;
        }

        [Fact]
        public void ComponentIni_IsNamedAfterTheComponentId()
        {
            var p = NewProject();
            // The default INI file is named after the component id and lies in KonfigPfad;
            // deleting it first makes the File.Exists check mean this write made it.
            string file = p.KonfigPfad + "CRW00082.INI";
            File.Delete(file);

            Assert.True(p.WritePrivateProfileString("Allgemein", "Drucker", "Laser"));

            Assert.True(File.Exists(file));
            Assert.Equal("Laser", p.GetProfileString("Allgemein", "Drucker", "", file));
            Assert.Equal("Laser", p.GetPrivateProfileString("Allgemein", "Drucker"));
        }

        [Fact]
        public void LongValue_IsCutToBuffer()
        {
            var p = NewProject();
            string file = Path.Combine(p.KonfigPfad, "lang.ini");
            File.Delete(file);
            p.WriteProfileString("A", "B", new string('x', 300), file);

            // A 300-character value comes back cut to 255 characters when read.
            Assert.Equal(255, p.GetProfileString("A", "B", "", file).Length);
        }
    }
}
