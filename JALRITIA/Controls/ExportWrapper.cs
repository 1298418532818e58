/*
 * Writes list rows to a SpreadsheetML file that Excel opens. CreateExcelFile must run first,
 * because it stores the target file and headers that Export reads. Export converts every
 * ListViewItem to a string array on the calling thread, then builds and writes the XML on a
 * thread-pool thread. Success or Fail is raised from that pool thread, so handlers that touch
 * controls must marshal back themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Controls.Tests")]

namespace JALRITIA.DORVITEC.Controls
{
    /// <summary>Cell styles of an exported column.</summary>
    public class ExportExcel1
    {
        public enum StyleType { String, Number }
    }

    /// <summary>
    /// Exports list rows to a spreadsheet file (Excel 2003 XML, which Excel opens) that the user
    /// names. CreateExcelFile asks for the file; Export turns each item into a row through Transfer
    /// and writes the file on a worker thread, then raises Success or Fail(message, code).
    /// </summary>
    public class ExportWrapper
    {
        /// <summary>
        /// Called once per item with a fresh array of header length, the source item and that
        /// length; the array it returns becomes the row.
        /// </summary>
        public delegate string[] Transfer(string[] row, ListViewItem source, int len);

        public delegate void FailHandler(string msg, int code);

        private readonly Transfer transfer;
        private List<string> headers;
        /// <summary>
        /// Set by CreateExcelFile and read by Export; without a prior CreateExcelFile, headers is
        /// null and Export throws at headers.Count.
        /// </summary>
        private string file;

        public ExportWrapper(Transfer transfer)
        {
            this.transfer = transfer;
        }

        /// <summary>Style by column index; columns not named are text.</summary>
        public Dictionary<int, ExportExcel1.StyleType> CellTypes { get; set; }

        /// <summary>File name offered in the save dialog.</summary>
        public string Name { get; set; }

        public event EventHandler Success;

        public event FailHandler Fail;

        /// <summary>Asks the user where to save; false when no file was chosen.</summary>
        public bool CreateExcelFile(int rowCount, List<string> columnHeaders)
        {
            // The suggested name is Name plus today's date in yyyyMMdd form plus ".xml"; a null
            // Name gives just the date.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Excel 表格 (*.xml)|*.xml", DefaultExt = "xml", FileName = (Name ?? "") + DateTime.Now.ToString("yyyyMMdd") + ".xml" })
            {
                // A cancelled dialog returns false and leaves the previous file and headers in
                // place.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                return CreateExcelFile(dialog.FileName, columnHeaders);
            }
        }

        /// <summary>
        /// Stores the target without a dialog; InternalsVisibleTo lets Controls.Tests call this
        /// overload directly.
        /// </summary>
        internal bool CreateExcelFile(string file, List<string> columnHeaders)
        {
            this.file = file;
            headers = columnHeaders;
            return true;
        }

        public void Export(ListView.ListViewItemCollection items)
        {
            int len = headers.Count;
            // Items are converted before the work is queued, so the worker thread handles only
            // strings and never the ListView.
            List<string[]> rows = new List<string[]>();
            foreach (ListViewItem item in items)
                rows.Add(transfer(new string[len], item, len));
            string path = file;
            // Path and styles are copied to locals, so changing file or CellTypes after Export
            // does not affect a write already queued.
            Dictionary<int, ExportExcel1.StyleType> types = CellTypes ?? new Dictionary<int, ExportExcel1.StyleType>();
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    Write(path, headers, rows, types);
                }
                catch (Exception ex)
                {
                    // Any exception from building or writing the file is reported through Fail
                    // with code 1, and Success is not raised.
                    if (Fail != null) Fail("导出失败: " + ex.Message, 1);
                    return;
                }
                if (Success != null) Success(this, EventArgs.Empty);
            });
        }

        private static void Write(string path, List<string> headers, List<string[]> rows, Dictionary<int, ExportExcel1.StyleType> types)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<?mso-application progid=\"Excel.Sheet\"?>\r\n")
              .Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\r\n")
              .Append("<Worksheet ss:Name=\"Sheet1\"><Table>\r\n");
            // Header cells are passed no styles, so they are always written as strings.
            Row(sb, headers.ToArray(), null);
            foreach (string[] row in rows)
                Row(sb, row, types);
            sb.Append("</Table></Worksheet></Workbook>\r\n");
            // UTF-8 without a byte-order mark, matching the encoding named in the XML declaration.
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        private static void Row(StringBuilder sb, string[] cells, Dictionary<int, ExportExcel1.StyleType> types)
        {
            sb.Append("<Row>");
            for (int i = 0; i < cells.Length; i++)
            {
                string text = cells[i] ?? "";
                ExportExcel1.StyleType t;
                double d;
                // A cell becomes a Number only if its column is styled Number and its text parses
                // once commas are removed. For example, "1,234.50" is written as Number "1234.50",
                // while "n/a" stays a String.
                bool number = types != null && types.TryGetValue(i, out t) && t == ExportExcel1.StyleType.Number
                    && double.TryParse(text = text.Replace(",", ""), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d);
                sb.Append("<Cell><Data ss:Type=\"").Append(number ? "Number" : "String").Append("\">")
                  .Append(SecurityElement.Escape(number ? text : cells[i] ?? "")).Append("</Data></Cell>");
            }
            sb.Append("</Row>\r\n");
        }
    }
}
