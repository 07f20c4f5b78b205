/*
 * STAND-IN for the host's context-server interop assembly TORDEREL.KRDZS.Interop.DVREWEDZSKONTEXTSRV024
 * (a COM server of the accounting host that is not available here). AppInfoClass.Create reads the
 * configuration path of its component from the configuration database (stand-in Torderel.ConfigDB);
 * OBKontextClass.CreateKrwBMJ derives the OB path of a consultant, client and year below the import
 * path it receives: <import path>/<consultant>/<client>/<year>.
 */
using System;
using System.IO;
using System.Linq;
using Torderel.ConfigDB;

namespace TORDEREL.KRDZS.Interop.DVREWEDZSKONTEXTSRV024
{
    public enum DzsApplication
    {
        DzsApplication_KRW
    }

    public class AppInfoClass
    {
        /// <summary>
        /// A DzsApplication value as int: the late-bound caller passes the enum's number, which
        /// reflection's binder does not convert to the enum type.
        /// </summary>
        public int Anwendung { get; set; }
        public string ComponentID { get; set; }
        public string KonfigPath { get; private set; }
        public string MetaDbPath { get; set; }

        /// <summary>
        /// Reads the configuration path of ComponentID; an unknown component throws.
        /// </summary>
        public void Create()
        {
            new ConfigDBApplication().Run(manager =>
            {
                ConfigComponent component = manager.ConfigDB.GetComponents().FirstOrDefault(c => c.ComponentId == ComponentID);
                if (component == null)
                {
                    throw new InvalidOperationException("Komponente " + ComponentID + " ist nicht installiert.");
                }
                KonfigPath = component.ConfigPath;
            });
        }
    }

    public class OBKontextClass
    {
        public string OBPath { get; private set; }

        public void CreateKrwBMJ(uint flags, AppInfoClass appInfo, string importPath, object kontext, object bestand, uint berater, uint mandant, uint jahr, long reserved)
        {
            OBPath = Path.Combine(importPath, berater.ToString(), mandant.ToString(), jahr.ToString());
        }
    }
}
