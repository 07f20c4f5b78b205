/*
 * STAND-IN for the host's configuration database (Torderel.ConfigDB). It serves the installed
 * components with their ID, version and program, configuration, data and log paths from an XML file
 * named by the appSettings key "ConfigDB.DataFile" (relative to the AppDomain base directory):
 *   <ConfigDB>
 *     <Component ComponentId="CRW00082" CompVersion="1.5" ProgPath="prog/" ConfigPath="konfig/"
 *                DataDir="daten/" LogPath="log/" />
 *   </ConfigDB>
 * Relative paths are taken relative to the base directory as well; a missing attribute is null.
 * Each Run reads the file anew, so a missing file or setting throws from Run.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Torderel.ConfigDB
{
    public delegate void ApplicationRunHandler(IConfigDBManager configDbManager);

    public interface IConfigDBManager
    {
        ConfigDB ConfigDB { get; }
    }

    public interface IConfigProduct
    {
        string ComponentId { get; }
        string CompVersion { get; }
    }

    public class ConfigComponent : IConfigProduct
    {
        public string ComponentId { get; internal set; }
        public string CompVersion { get; internal set; }
        public string ProgPath { get; internal set; }
        public string ConfigPath { get; internal set; }
        public string DataDir { get; internal set; }
        public string LogPath { get; internal set; }
    }

    public class ConfigDB
    {
        private readonly List<ConfigComponent> m_Components;

        internal ConfigDB(string inFile)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            Func<XElement, string, string> path = (el, name) =>
            {
                string value = (string)el.Attribute(name);
                return value == null ? null : Path.Combine(baseDir, value);
            };
            m_Components = XDocument.Load(inFile).Root.Elements("Component").Select(el => new ConfigComponent
            {
                ComponentId = (string)el.Attribute("ComponentId"),
                CompVersion = (string)el.Attribute("CompVersion"),
                ProgPath = path(el, "ProgPath"),
                ConfigPath = path(el, "ConfigPath"),
                DataDir = path(el, "DataDir"),
                LogPath = path(el, "LogPath")
            }).ToList();
        }

        public IEnumerable<ConfigComponent> GetComponents()
        {
            return m_Components;
        }
    }

    public class ConfigDBApplication : IConfigDBManager
    {
        private ConfigDB m_ConfigDB;

        public ConfigDB ConfigDB => m_ConfigDB;

        /// <summary>
        /// Opens the database from the configured file and hands it to the handler.
        /// </summary>
        public void Run(ApplicationRunHandler handler)
        {
            string file = setting("ConfigDB.DataFile");
            if (string.IsNullOrEmpty(file))
            {
                throw new ConfigurationErrorsException("appSettings-Schlüssel ConfigDB.DataFile fehlt.");
            }
            m_ConfigDB = new ConfigDB(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
            handler(this);
        }

        /// <summary>
        /// Under Mono, ConfigurationManager answers from System.Web's configuration once a SOAP
        /// client has touched it, and then no longer finds the program's appSettings; the
        /// program's .config file is then read directly.
        /// </summary>
        private static string setting(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            if (value == null && File.Exists(config))
            {
                value = XDocument.Load(config).Root.Elements("appSettings").Elements("add")
                    .Where(a => (string)a.Attribute("key") == key).Select(a => (string)a.Attribute("value")).FirstOrDefault();
            }
            return value;
        }
    }
}
