using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace JALRITIA.Net
{
    /// <summary>An ordered list of rows: a message body, or a group nested in a row.</summary>
    public class DataGroup : IEnumerable<DataRow>
    {
        private readonly List<DataRow> rows = new List<DataRow>();

        /// <summary>Every row access goes through here; Message parses its body first.</summary>
        internal virtual List<DataRow> Rows
        {
            get { return rows; }
        }

        public int Count
        {
            get { return Rows.Count; }
        }

        public DataRow this[int index]
        {
            get { return Rows[index]; }
        }

        public DataRow NewRow()
        {
            DataRow row = new DataRow();
            Rows.Add(row);
            return row;
        }

        /// <summary>A new row whose fields "1", "2", ... hold the given values in order.</summary>
        public DataRow NewRow(params string[] values)
        {
            DataRow row = NewRow();
            for (int i = 0; i < values.Length; i++)
                row.SetString((i + 1).ToString(), values[i]);
            return row;
        }

        public void RemoveAt(int index)
        {
            Rows.RemoveAt(index);
        }

        public IEnumerator<DataRow> GetEnumerator()
        {
            return Rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("[");
            foreach (DataRow row in Rows)
                sb.Append(sb.Length > 1 ? ", " : "").Append(row);
            return sb.Append(']').ToString();
        }
    }
}
