/*
 * Builds a plain SELECT statement once, in the constructor, from a DataTable's column and table
 * names.
 */
namespace TORDEREL.Customizing
{
    using System.Data;
    using System.Text;

    public class KrDbCommandBuilder
    {
        private string m_SelectCommand;

        public string SelectCommand
        {
            get
            {
                return this.m_SelectCommand;
            }
        }

        /// <summary>
        /// Needs at least one column, since Columns[0] throws otherwise. Names go in unquoted and
        /// without aliasing, e.g. Nr and Name on Kunde give SELECT Nr, Name FROM Kunde.
        /// </summary>
        public KrDbCommandBuilder(DataTable inTab)
        {
            StringBuilder sql = new StringBuilder("SELECT ");
            sql.Append(inTab.Columns[0].ColumnName);
            for (int i = 1; i < inTab.Columns.Count; i++)
            {
                sql.Append(", ");
                sql.Append(inTab.Columns[i].ColumnName);
            }
            sql.Append(" FROM ");
            sql.Append(inTab.TableName);
            this.m_SelectCommand = sql.ToString();
        }
    }
}
