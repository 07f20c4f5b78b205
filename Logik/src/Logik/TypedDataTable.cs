/*
 * Common ground of the hand-written typed DataSets DataSetKaReWe and DataSetServiceProvider: a
 * table whose rows are of one typed row class and that lists them like the generated tables do,
 * and a row whose typed getters throw StrongTypingException on DBNull like the generated ones.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;

namespace Logik
{
    public abstract class TypedDataTable<TRow> : DataTable, IEnumerable where TRow : DataRow
    {
        /// <summary>
        /// columns holds the column names, each followed by its type.
        /// </summary>
        protected TypedDataTable(string tableName, params object[] columns)
            : base(tableName)
        {
            for (int i = 0; i < columns.Length; i += 2)
            {
                this.Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }
        }

        public int Count
        {
            get { return this.Rows.Count; }
        }

        public TRow this[int index]
        {
            get { return (TRow)this.Rows[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return this.Rows.GetEnumerator();
        }

        /// <summary>
        /// Sets the captions in column order.
        /// </summary>
        protected void setCaptions(params string[] captions)
        {
            for (int i = 0; i < captions.Length; i++)
            {
                this.Columns[i].Caption = captions[i];
            }
        }

        protected TRow addRow(params object[] values)
        {
            TRow row = (TRow)this.NewRow();
            row.ItemArray = values;
            this.Rows.Add(row);
            return row;
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return (TRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { builder }, null);
        }
    }

    public abstract class TypedDataRow : DataRow
    {
        protected TypedDataRow(DataRowBuilder builder)
            : base(builder)
        {
        }

        protected T get<T>(string column)
        {
            object value = this[column];
            if (value == DBNull.Value)
            {
                throw new StrongTypingException("Der Wert für Spalte " + column + " in Tabelle " + this.Table.TableName + " ist DBNull.", null);
            }
            return (T)value;
        }
    }
}
