/*
 * Builds a SELECT statement from a DataTable's own column and table names. Each name can
 * optionally be mapped to a source expression that is aliased back to the DataTable name. The
 * mapping tables are protected and start empty, so subclasses fill them before calling
 * CreateSelectCommand.
 */
namespace TORDEREL.Customizing
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Text;

    public class CrwDataTable : DataTable
    {
        /// <summary>
        /// Maps a DataTable column name to the expression selected in its place; lookups compare
        /// keys case-sensitively.
        /// </summary>
        protected Hashtable m_FieldTranslator;
        protected Hashtable m_TableNameTranslator;
        protected Hashtable m_Filter;

        public CrwDataTable(string inTableName)
            : base(inTableName)
        {
            // An empty name throws NullReferenceException; a null name passes this check.
            if (inTableName == "")
            {
                throw new NullReferenceException();
            }
            this.m_FieldTranslator = new Hashtable();
            this.m_TableNameTranslator = new Hashtable();
            this.m_Filter = new Hashtable();
        }

        /// <summary>
        /// Create the SQL for the Select-Query
        /// </summary>
        /// <returns>SQL as a string</returns>
        public virtual string CreateSelectCommand()
        {
            StringBuilder sql = new StringBuilder("SELECT ");
            // With no columns the query selects every field, e.g. table Kunde with no mapping
            // gives SELECT * FROM Kunde.
            if (this.Columns.Count > 0)
            {
                sql.Append(this.translateString(this.m_FieldTranslator, this.Columns[0].ColumnName));
                for (int i = 1; i < this.Columns.Count; i++)
                {
                    sql.Append(", ");
                    sql.Append(this.translateString(this.m_FieldTranslator, this.Columns[i].ColumnName));
                }
            }
            else
            {
                sql.Append("*");
            }
            sql.Append(" FROM ");
            sql.Append(this.translateString(this.m_TableNameTranslator, this.TableName));
            return sql.ToString();
        }

        protected string translateString(Hashtable translateTo, string inName)
        {
            string str;
            if (translateTo.ContainsKey(inName))
            {
                // For column Nr mapped to K_NR this yields K_NR AS Nr, so the result columns keep
                // the DataTable names.
                str = translateTo[inName].ToString() + " AS " + inName;
            }
            else
            {
                str = inName;
            }
            return str;
        }
    }
}
