/*
 * Keeps one shared connection and hands it out through getInstance, replacing it only when a
 * different connection string is requested. A table belongs to this connection exactly when it
 * implements IBioleTable.
 */
using System;

namespace TORDEREL.Customizing.Data.BiOle
{
    /// <summary>
    /// Connection für DB FiBu oder DB Bilanz
    /// </summary>
    public sealed class BioleDbConnection : KrDbConnection
    {
        #region Properties

        #endregion


        #region Methoden

        public static BioleDbConnection getInstance(String cnnString)
        {
            if (m_Instance == null)
            {
                m_Instance = new BioleDbConnection(cnnString);
            }
            else
            {
                // A differing string disposes the current connection before the new one takes its
                // place, so a reference obtained by an earlier caller then points to the disposed
                // object.
                if (m_Instance.ConnectionString != cnnString)
                {
                    m_Instance.Dispose();
                    m_Instance = new BioleDbConnection(cnnString);
                }
            }
            return m_Instance as BioleDbConnection;
        }

        private BioleDbConnection(String inCnnString)
			: base(inCnnString)
        {
        }

        public override bool HasTable(CrwDataTable inTable)
        {
            return inTable is IBioleTable;
        }

        public IBioleTable TableType(CrwDataTable inTable)
        {
            if (!HasTable(inTable))
            {
                // Tables of another type raise an exception instead of yielding null, so callers
                // always get a usable IBioleTable back.
                throw new NotImplementedException(inTable.GetType().ToString() + " ist kein Teil von " + typeof(BioleDbConnection).ToString());
            }
            else
            {
                return inTable as IBioleTable;
            }
        }

        #endregion
    }
}
