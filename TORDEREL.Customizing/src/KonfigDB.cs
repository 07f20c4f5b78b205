/*
 * Looks up one component's version and its program, configuration, data and log paths in the
 * configuration database by component ID. Every lookup opens a new ConfigDBApplication session and
 * runs a handler that searches the components for a matching ID and copies one value into a
 * captured local. Each lookup returns an empty string when no component matches. The parameterless
 * overloads use the ID and version stored at construction; the ID constructor queries the version
 * eagerly, and the Version property queries it lazily.
 */
using System;
using Torderel.ConfigDB;
using System.Linq;

namespace TORDEREL.Customizing
{
    public class KonfigDB
    {
        /// <summary>
        /// Component ID used by the parameterless lookups; it stays null after the parameterless
        /// constructor, so those lookups then search for a null ID.
        /// </summary>
        private string sID;
        private string sVersion;

        /// <summary>
        /// An empty cached version triggers a new query on each read, so an unknown component is
        /// looked up again every time.
        /// </summary>
        public string Version
        {
            get
            {
                if (this.sVersion == "")
                {
                    this.sVersion = GetCDBHighestVersion();
                }
                return sVersion;
            }
        }
        public KonfigDB()
        {
            sVersion = "";
        }
        /// <summary>
        /// Queries the database once here, so constructing the object already costs a session.
        /// </summary>
        public KonfigDB(string sInID)
        {
            sID = sInID;
            sVersion = GetCDBHighestVersion();
        }
        public string GetCDBHighestVersion()
        {
            return GetCDBHighestVersion(sID);
        }
        public string GetCDBHighestVersion(string sKompID)
        {
            string version = string.Empty;
            ConfigDBApplication cdba = new ConfigDBApplication();
            ApplicationRunHandler handler = delegate (IConfigDBManager configDbManager)
            {
                // Every component is cast to IConfigProduct for the comparison, so one that
                // doesn't implement it throws InvalidCastException; when IDs repeat, the first
                // match wins.
                var configComponent =
                    configDbManager.ConfigDB.GetComponents().FirstOrDefault(component =>
                        ((IConfigProduct)component).ComponentId == sKompID);

                if (configComponent != null)
                {
                    // CompVersion is converted with ToString, so the result has whatever format
                    // that type prints.
                    version = ((IConfigProduct)configComponent).CompVersion.ToString();
                }
            };
            // The result is the captured local after Run returns; it stays empty when the handler
            // finds no matching component.
            cdba.Run(handler);

            return version;
        }

        public string GetCDBProgPath()
        {
            return this.GetCDBProgPath(sID, sVersion);
        }
        public string GetCDBProgPath(string sKompID, string sVersion)
        {
            string sOutPath = string.Empty;
            ConfigDBApplication cdba = new ConfigDBApplication();
            ApplicationRunHandler handler = delegate (IConfigDBManager configDbManager)
            {
                var configComponent =
                    configDbManager.ConfigDB.GetComponents().FirstOrDefault(component =>
                        ((IConfigProduct)component).ComponentId == sKompID);

                if (configComponent != null)
                {
                    // The path itself is read from the matched component without the
                    // IConfigProduct cast used for the version.
                    sOutPath = configComponent.ProgPath.ToString();
                }
            };
            cdba.Run(handler);

            return sOutPath;
        }

        public string GetCDBConfigPath()
        {
            return this.GetCDBConfigPath(sID, sVersion);
        }
        public string GetCDBConfigPath(string sKompID, string sVersion)
        {
            string sOutPath = string.Empty;
            ConfigDBApplication cdba = new ConfigDBApplication();
            ApplicationRunHandler handler = delegate (IConfigDBManager configDbManager)
            {
                var configComponent =
                    configDbManager.ConfigDB.GetComponents().FirstOrDefault(component =>
                        ((IConfigProduct)component).ComponentId == sKompID);

                if (configComponent != null)
                {
                    sOutPath = configComponent.ConfigPath.ToString();
                }
            };
            cdba.Run(handler);

            return sOutPath;
        }

        public string GetCDBDataPath()
        {
            return this.GetCDBDataPath(sID, sVersion, "Data");
        }
        public string GetCDBDataPath(string sKompID, string sVersion, string sKategorie)
        {
            string sOutPath = string.Empty;
            ConfigDBApplication cdba = new ConfigDBApplication();
            ApplicationRunHandler handler = delegate (IConfigDBManager configDbManager)
            {
                var configComponent =
                    configDbManager.ConfigDB.GetComponents().FirstOrDefault(component =>
                        ((IConfigProduct)component).ComponentId == sKompID);

                if (configComponent != null)
                {
                    sOutPath = configComponent.DataDir.ToString();
                }
            };
            cdba.Run(handler);

            return sOutPath;
        }

        public string GetCDBLogPath()
        {
            return GetCDBLogPath(sID, sVersion);
        }

        public string GetCDBLogPath(string sKompID, string sVersion)
        {
            string sOutPath = string.Empty;
            ConfigDBApplication cdba = new ConfigDBApplication();
            ApplicationRunHandler handler = delegate (IConfigDBManager configDbManager)
            {
                var configComponent =
                    configDbManager.ConfigDB.GetComponents().FirstOrDefault(component =>
                        ((IConfigProduct)component).ComponentId == sKompID);

                if (configComponent != null)
                {
                    sOutPath = configComponent.LogPath.ToString();
                }
            };
            cdba.Run(handler);

            return sOutPath;
        }

    }
}
