/*
 * Tests how CrwProject, through TestProject, splits its start parameter into Berater, Mandant,
 * year or fiscal-year begin, import path and an optional trailing parameter, and how it takes
 * version and folders from the configuration database or falls back to the program folder. The
 * date form (eight digits) marks a pro dataset; a shorter number is taken as the year. OBPfad
 * needs a process entry assembly, so that test emits a small executable, runs it in a new
 * AppDomain and reads the value there through a MarshalByRefObject.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using Xunit;

namespace Tests.Customizing
{
    public class CrwProjectTests
    {
        private static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void StartParameter_DateForm_TakesVersionAndPathsFromConfigDB()
        {
            // 20230701 as third value is the date form: BeginnWJ becomes 1 July 2023, Jahr 2023
            // and isProBestand true; the fifth value "X" is the optional parameter.
            var p = new TestProject("CRW00082", "100,20,20230701,/daten/import,X");

            Assert.Equal(100, p.Berater);
            Assert.Equal(20, p.Mandant);
            Assert.True(p.isProBestand);
            Assert.Equal(new DateTime(2023, 7, 1), p.BeginnWJ);
            Assert.Equal(2023, p.Jahr);
            Assert.Equal("/daten/import", p.ImportPfad);
            Assert.Equal("X", p.Parameter);
            // Version and folders come from the configuration entry for CRW00082; every folder
            // lies in a lowercase component folder under the base directory and ends with a slash.
            Assert.Equal("1.5", p.Version);
            Assert.Equal(Path.Combine(BaseDir, "crw00082/"), p.ProgrammPfad);
            Assert.Equal(Path.Combine(BaseDir, "crw00082/konfig/"), p.KonfigPfad);
            Assert.Equal(Path.Combine(BaseDir, "crw00082/daten/"), p.DatenPfad);
            Assert.Equal(Path.Combine(BaseDir, "crw00082/log/"), p.LogPfad);
        }

        [Fact]
        public void StartParameter_DateForm_IsDayFirstUnderAnyCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // en-US reads dates month first; the previous culture is restored in finally so later
            // tests on this thread keep theirs.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal(new DateTime(2023, 7, 1), new TestProject("CRW00082", "100,20,20230701,/daten/import").BeginnWJ);
                // A day of 13 cannot be a month, so this value shows the date is read as yyyyMMdd
                // whatever the culture.
                Assert.Equal(new DateTime(2023, 7, 13), new TestProject("CRW00082", "100,20,20230713,/daten/import").BeginnWJ);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void StartParameter_YearForm_IsNoProBestand()
        {
            // A third value of 5 is the year form: no pro dataset, BeginnWJ stays default, and
            // with no fifth value the parameter is empty, not null.
            var p = new TestProject("CRW00082", "100,20,5,/daten/import");

            Assert.False(p.isProBestand);
            Assert.Equal(5, p.Jahr);
            Assert.Equal(default(DateTime), p.BeginnWJ);
            Assert.Equal("", p.Parameter);
            // BMJPfad holds the whole start parameter unchanged.
            Assert.Equal("100,20,5,/daten/import", p.BMJPfad);
        }

        [Fact]
        public void UnreadableConfigDBEntry_FallsBackToProgramFolder()
        {
            // The entry has no LogPath, so reading it fails and the catch takes over.
            var p = new TestProject("CRW09999", "100,20,5,/daten/import");

            // With the entry unreadable, the version is 1.1 and every folder is the base directory
            // itself, without a component subfolder.
            Assert.Equal("1.1", p.Version);
            Assert.Equal(BaseDir, p.ProgrammPfad);
            Assert.Equal(BaseDir, p.KonfigPfad);
            Assert.Equal(BaseDir, p.DatenPfad);
            Assert.Equal(BaseDir, p.LogPfad);
        }

        [Fact]
        public void StartParameter_Invalid_Throws()
        {
            // Assert.Throws needs the exact type: an empty component id throws a plain Exception,
            // three values an IndexOutOfRangeException, a non-numeric Berater a FormatException.
            Assert.Throws<Exception>(() => new TestProject("", "100,20,5,/daten/import"));
            Assert.Throws<IndexOutOfRangeException>(() => new TestProject("CRW00082", "100,20,5"));
            Assert.Throws<FormatException>(() => new TestProject("CRW00082", "A,20,5,/daten/import"));
        }

        /// <summary>
        /// Reads OBPfad in an AppDomain of its own that a minimal program has started: xunit's domain
        /// has no entry assembly, whose folder OBPfad reads.
        /// </summary>
        public class OBPfadRunner : MarshalByRefObject
        {
            /// <summary>
            /// Runs inside the other AppDomain; only the returned string crosses back.
            /// </summary>
            public string OBPfad(string sParameter)
            {
                return new TestProject("CRW00082", sParameter).OBPfad;
            }
        }

        /// <summary>
        /// Emits a console program whose Main only returns, saves it to a new temp folder, then
        /// executes it in a fresh AppDomain with this domain's setup so that domain gets an entry
        /// assembly before the runner is created there.
        /// </summary>
        private static string OBPfadFromStartedProgram(string sParameter)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("CrwStart"), AssemblyBuilderAccess.Save, dir);
            TypeBuilder tb = ab.DefineDynamicModule("CrwStart", "CrwStart.exe").DefineType("Start", TypeAttributes.Public);
            MethodBuilder main = tb.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(OpCodes.Ret);
            tb.CreateType();
            ab.SetEntryPoint(main, PEFileKinds.ConsoleApplication);
            // Save writes into the folder given to DefineDynamicAssembly, so that folder must
            // exist first.
            Directory.CreateDirectory(dir);
            ab.Save("CrwStart.exe");

            AppDomain domain = AppDomain.CreateDomain("OBPfad", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // ExecuteAssembly makes the saved program the entry assembly of the new domain;
                // Main returns at once.
                domain.ExecuteAssembly(Path.Combine(dir, "CrwStart.exe"));
                var runner = (OBPfadRunner)domain.CreateInstanceAndUnwrap(typeof(OBPfadRunner).Assembly.FullName, typeof(OBPfadRunner).FullName);
                return runner.OBPfad(sParameter);
            }
            finally
            {
                // Unloading in finally drops the domain and the runner even when the call throws.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void OBPfad_ComesFromContextServer()
        {
            // Expected: import path, Berater, Mandant and year joined as a path, ending in a
            // backslash like the import path passed in.
            Assert.Equal(Path.Combine("/daten/import", "100", "20", "2023") + "\\",
                OBPfadFromStartedProgram("100,20,20230701,/daten/import\\"));
        }
    }
}
