using System;
using System.IO;
using TORDEREL.Customizing;
using Xunit;

namespace Tests.Customizing
{
    public class KonfigDBTests
    {
        [Fact]
        public void Lookups_KnownAndUnknownComponent()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            var db = new KonfigDB("KRW00001");
            Assert.Equal("16.2", db.Version);
            Assert.Equal(Path.Combine(baseDir, "krw/konfig/"), db.GetCDBConfigPath());
            Assert.Equal(Path.Combine(baseDir, "krw/daten/"), db.GetCDBDataPath());

            var unknown = new KonfigDB("XYZ00000");
            Assert.Equal("", unknown.Version);
            Assert.Equal("", unknown.GetCDBProgPath());
            Assert.Equal("", unknown.GetCDBLogPath());
        }
    }
}
