/*
 * Wraps one OleDbConnection behind IDbConnection and keeps a single shared instance per process.
 * The connection-string overload of getInstance creates or replaces that instance, and the
 * parameterless overload returns it opened, so the string overload must run first. Dispose closes
 * and releases the wrapped connection and clears the shared instance. The object converts
 * implicitly to OleDbConnection for APIs that need the concrete type.
 */
namespace TORDEREL.Customizing
{
    using System;
    using System.Data;
    using System.Data.OleDb;

    public class KrDbConnection : IDbConnection, IDisposable
    {
        /// <summary>
        /// The shared instance; it is null until getInstance with a connection string runs, and
        /// null again after any Dispose.
        /// </summary>
        protected static KrDbConnection m_Instance = null;
        protected static object[] mStartParams = null;
        protected OleDbConnection m_Connection;
        public event StateChangeEventHandler StateChange;

        protected KrDbConnection()
        {
            this.m_Connection = new OleDbConnection();
            this.m_Connection.StateChange += new StateChangeEventHandler(this.ConnectionStateChanged);
        }

        protected KrDbConnection(string cnnString)
        {
            this.m_Connection = new OleDbConnection(cnnString);
            this.m_Connection.StateChange += new StateChangeEventHandler(this.ConnectionStateChanged);
        }

        /// <summary>
        /// Returns null before the first string call; otherwise it opens the connection when it
        /// isn't open, so failures from Open surface here.
        /// </summary>
        public static KrDbConnection getInstance()
        {
            if ((m_Instance != null) && (m_Instance.State != ConnectionState.Open))
            {
                m_Instance.Open();
            }
            return m_Instance;
        }

        /// <summary>
        /// Keeps the instance when the string is unchanged and creates one when none exists or its
        /// connection was disposed. When the string differs, it disposes and replaces the instance,
        /// and callers still holding the old object then see a null connection whose members throw
        /// NullReferenceException. The returned instance is not opened.
        /// </summary>
        public static KrDbConnection getInstance(string inCnnString)
        {
            if (m_Instance == null)
            {
                m_Instance = new KrDbConnection(inCnnString);
            }
            else if (m_Instance.m_Connection == null)
            {
                m_Instance = new KrDbConnection(inCnnString);
            }
            else if (m_Instance.m_Connection.ConnectionString != inCnnString)
            {
                m_Instance.Dispose();
                m_Instance = new KrDbConnection(inCnnString);
            }

            return m_Instance;
        }

        /// <summary>
        /// The getter returns an empty string after Dispose; the setter has no such guard.
        /// </summary>
        public virtual string ConnectionString
        {
            get
            {
                if (this.m_Connection != null)
                {
                    return this.m_Connection.ConnectionString;
                }
                return "";
            }
            set
            {
                this.m_Connection.ConnectionString = value;
            }
        }

        public virtual int ConnectionTimeout
        {
            get
            {
                return this.m_Connection.ConnectionTimeout;
            }
        }

        public virtual string Database
        {
            get
            {
                return this.m_Connection.Database;
            }
        }

        public virtual ConnectionState State
        {
            get
            {
                return this.m_Connection.State;
            }
        }

        public virtual IDbTransaction BeginTransaction()
        {
            return this.m_Connection.BeginTransaction();
        }

        public virtual IDbTransaction BeginTransaction(IsolationLevel il)
        {
            return this.m_Connection.BeginTransaction(il);
        }

        public virtual void Close()
        {
            this.m_Connection.Close();
        }

        public virtual void ChangeDatabase(string databaseName)
        {
            this.m_Connection.ChangeDatabase(databaseName);
        }

        public virtual IDbCommand CreateCommand()
        {
            return this.m_Connection.CreateCommand();
        }

        public virtual void Open()
        {
            this.m_Connection.Open();
        }

        /// <summary>
        /// Tells whether a table belongs to this connection's database; the base knows none.
        /// </summary>
        public virtual bool HasTable(CrwDataTable inTable)
        {
            return false;
        }

        /// <summary>
        /// Hands out the wrapped connection itself, which is null after Dispose; converting a null
        /// wrapper throws NullReferenceException.
        /// </summary>
        public static implicit operator OleDbConnection(KrDbConnection that)
        {
            return that.m_Connection;
        }

        /// <summary>
        /// Forwards state changes to StateChange subscribers and does nothing when there are none.
        /// </summary>
        protected void ConnectionStateChanged(object sender, StateChangeEventArgs e)
        {
            if (this.StateChange != null)
            {
                this.StateChange(sender, e);
                
            }
        }

        /// <summary>
        /// Closes an open connection before disposing it and nulls the field, so a second Dispose
        /// skips that block. It always clears the shared instance, even when called on an object
        /// that was already replaced.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.m_Connection != null)
            {
                try
                {
                    this.m_Connection.StateChange -= new StateChangeEventHandler(this.ConnectionStateChanged);
                }
                catch
                {
                }
                if (this.m_Connection.State == ConnectionState.Open)
                {
                    this.m_Connection.Close();
                }

                this.m_Connection.Dispose();
                this.m_Connection = null;

            }
            m_Instance = null;
            mStartParams = null;
        }
    }
}
