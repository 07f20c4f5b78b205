/*
 * STAND-IN for the host's data service (service provider). The host program is not part of this
 * project; this small replacement lets Logik and the client selection run. It takes the context
 * that a connection is opened with (DataPath, Consultant, Client, WjBegin) and runs the XML
 * commands that the callers send against one data file, named by the appSettings key
 * "ServiceProvider.DataFile" (relative to the application base directory). Fill copies the
 * requested columns of every matching record into the caller's DataTable.
 *
 * Data file:
 *   <ServiceProviderData>
 *     <Mandant Consultant="" Client="" FiscalYear="yyyyMMdd" ClientName="" DataPath="" IsCurrentDatenpfad="0|1"/>
 *     <Bestand DataPath="" Consultant="" Client="" WjBegin="yyyyMMdd">
 *       <Verwalti ZmsdNr="" Name="" BeraterNr="" MandantenNr="" Jahr="" WjBeginn="yyyy-MM-dd" ... />
 *       <Buchungsstapel StapelId="" Stapelkategorie="10|14" Stapelinhaltsart="ErfassteBelege" StapelNr="" ... />
 *       <Buchung StapelId="" BelegId="" Nr="" Umsatz="1.5" Datum="yyyy-MM-dd" ... />
 *       <BelegVerweis StapelId="" BelegId="" Quellsystem="" BelegLink="" Verweisart="" />
 *     </Bestand>
 *   </ServiceProviderData>
 * Attributes carry the column values (invariant culture); a missing attribute gives DBNull.
 * Commands: Context/GetClientList (Mandant records, optional Berater/Mandanten Nr), Context/GetBmj
 * (Verwalti of the context's data path, consultant and client, by Berater, Mandanten and WjBeginn),
 * BuchungsstapelInfo/GetAuswahlList (StapelKategorie and StapelinhaltsArt), Primanota/GetList
 * (StapelId list, ';'-separated) and Vorschlagsbuchen/GetBelegVerweis (StapelId and BelegId); the
 * last three read only the Bestand of the context's fiscal-year begin.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Torderel.Bridalio.SystemComponents.ServiceProvider.Interface
{
    public interface IServiceConnection : IDisposable
    {
        void Open(string context);
        void Close();
    }

    public interface IServiceDataAdapter
    {
        void Open(string command, IServiceConnection connection);
        int Fill(DataTable dt);
        void Close();
    }

    public static class ServiceProviderFactory
    {
        public static object GetObject(Type type)
        {
            if (type == typeof(IServiceConnection))
            {
                return new ServiceConnection();
            }
            if (type == typeof(IServiceDataAdapter))
            {
                return new ServiceDataAdapter();
            }
            throw new ArgumentException("Unbekannter Dienst: " + type);
        }
    }

    internal class ServiceConnection : IServiceConnection
    {
        internal XElement m_Data;
        internal string m_DataPath;
        internal string m_Consultant;
        internal string m_Client;
        internal string m_WjBegin;

        public void Open(string context)
        {
            XElement ctx = XDocument.Parse(context).Root.Element("Context");
            m_DataPath = (string)ctx.Element("DataPath");
            m_Consultant = (string)ctx.Element("Consultant");
            m_Client = (string)ctx.Element("Client");
            m_WjBegin = (string)ctx.Element("WjBegin");

            string file = setting("ServiceProvider.DataFile");
            if (String.IsNullOrEmpty(file))
            {
                throw new InvalidOperationException("ServiceProvider.DataFile ist nicht gesetzt.");
            }
            m_Data = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file)).Root;
        }

        public void Close()
        {
            m_Data = null;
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

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// The Bestand elements of the context's data path, consultant and client, and with
        /// withYear also of its fiscal-year begin.
        /// </summary>
        internal IEnumerable<XElement> Bestaende(bool withYear)
        {
            return m_Data.Elements("Bestand").Where(b => ServiceDataAdapter.Match(b, "DataPath", m_DataPath)
                && ServiceDataAdapter.Match(b, "Consultant", m_Consultant)
                && ServiceDataAdapter.Match(b, "Client", m_Client)
                && (!withYear || ServiceDataAdapter.Match(b, "WjBegin", m_WjBegin)));
        }
    }

    internal class ServiceDataAdapter : IServiceDataAdapter
    {
        /// <summary>
        /// Names the commands send for StapelKategorie, with the Stapeltyp codes kept in the data.
        /// </summary>
        private static readonly Dictionary<string, string> s_Kategorien = new Dictionary<string, string>
        {
            { "VerarbeiteteBelege", "10" },
            { "VorlaeufigeBelege", "14" }
        };

        private XElement m_Service;
        private ServiceConnection m_Connection;

        public void Open(string command, IServiceConnection connection)
        {
            m_Connection = connection as ServiceConnection;
            if (m_Connection == null || m_Connection.m_Data == null)
            {
                throw new InvalidOperationException("Die Verbindung ist nicht geöffnet.");
            }
            m_Service = XDocument.Parse(command).Root.Element("Command").Element("Service");
        }

        public int Fill(DataTable dt)
        {
            List<string> columns = m_Service.Element("ColumnList").Elements("Column").Select(c => c.Value.Trim()).ToList();
            int count = 0;
            foreach (XElement record in select())
            {
                DataRow row = dt.NewRow();
                foreach (string column in columns)
                {
                    XAttribute value = record.Attribute(column);
                    if (value != null && dt.Columns.Contains(column))
                    {
                        row[column] = Convert.ChangeType(value.Value, dt.Columns[column].DataType, CultureInfo.InvariantCulture);
                    }
                }
                dt.Rows.Add(row);
                count++;
            }
            return count;
        }

        public void Close()
        {
            m_Service = null;
            m_Connection = null;
        }

        private IEnumerable<XElement> select()
        {
            string command = (string)m_Service.Attribute("Name") + "/" + (string)m_Service.Attribute("Methode");
            switch (command)
            {
                case "Context/GetClientList":
                    return m_Connection.m_Data.Elements("Mandant").Where(m => Match(m, "Consultant", property("Berater", "Nr"))
                        && Match(m, "Client", property("Mandanten", "Nr")));

                case "Context/GetBmj":
                    DateTime wjBeginn = DateTime.ParseExact(property("WjBeginn", "Datum"), "dd.MM.yyyy", CultureInfo.InvariantCulture);
                    return m_Connection.Bestaende(false).Elements("Verwalti").Where(v => Match(v, "BeraterNr", property("Berater", "Nr"))
                        && Match(v, "MandantenNr", property("Mandanten", "Nr"))
                        && DateTime.Parse((string)v.Attribute("WjBeginn"), CultureInfo.InvariantCulture) == wjBeginn);

                case "BuchungsstapelInfo/GetAuswahlList":
                    List<string> kategorien = properties("StapelKategorie").Where(k => s_Kategorien.ContainsKey(k)).Select(k => s_Kategorien[k]).ToList();
                    List<string> inhalte = properties("StapelinhaltsArt");
                    return m_Connection.Bestaende(true).Elements("Buchungsstapel").Where(s => kategorien.Contains((string)s.Attribute("Stapelkategorie"))
                        && inhalte.Contains((string)s.Attribute("Stapelinhaltsart")));

                case "Primanota/GetList":
                    List<string> stapelIds = properties("StapelId").SelectMany(p => p.Split(';')).Select(p => p.Trim()).ToList();
                    return m_Connection.Bestaende(true).Elements("Buchung").Where(b => stapelIds.Contains((string)b.Attribute("StapelId")));

                case "Vorschlagsbuchen/GetBelegVerweis":
                    return m_Connection.Bestaende(true).Elements("BelegVerweis").Where(v => Match(v, "StapelId", properties("StapelId").FirstOrDefault())
                        && Match(v, "BelegId", properties("BelegId").FirstOrDefault()));

                default:
                    throw new NotSupportedException("Unbekannter Befehl: " + command);
            }
        }

        /// <summary>
        /// The value of one property of a named parameter, or null when the command has none.
        /// </summary>
        private string property(string parameter, string name)
        {
            return m_Service.Descendants("Parameter").Where(p => (string)p.Attribute("Name") == parameter)
                .Elements().Where(p => (string)p.Attribute("Name") == name)
                .Select(p => (string)p.Attribute("Value")).FirstOrDefault();
        }

        /// <summary>
        /// The values of all properties of that name, whatever parameter holds them.
        /// </summary>
        private List<string> properties(string name)
        {
            return m_Service.Descendants("Parameter").Elements().Where(p => (string)p.Attribute("Name") == name)
                .Select(p => (string)p.Attribute("Value")).ToList();
        }

        /// <summary>
        /// True when no filter value is given or the attribute equals it, numbers compared by value.
        /// </summary>
        internal static bool Match(XElement e, string attribute, string filter)
        {
            if (filter == null)
            {
                return true;
            }
            string value = (string)e.Attribute(attribute);
            long a, b;
            if (value != null && long.TryParse(value, out a) && long.TryParse(filter, out b))
            {
                return a == b;
            }
            return filter.Equals(value);
        }
    }
}
