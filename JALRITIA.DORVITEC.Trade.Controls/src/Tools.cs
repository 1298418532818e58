/*
 * Exports the rows of a DoubleBufferedListView to an Excel file through ExportWrapper and reports
 * the result to the user. Column header texts become the first row, and each item is turned into a
 * row by the Transfer delegate. Success and failure events show message boxes on the owning
 * control's UI thread. initExportUtil must get a non-null control and list view before Export does
 * anything.
 */
using JALRITIA.DORVITEC.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public class Tools
    {
        public class ExportUtil
        {
            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            public ExportWrapper.Transfer Transfer
            {
                get
                {
                    if (transfer == null)
                    {
                        // The default copies the text of the first len sub-items into row, so each
                        // item needs at least len sub-items.
                        transfer = (row, source, len) =>
                                {
                                    for (int i = 0; i < len; i++)
                                    {
                                        row[i] = source.SubItems[i].Text;
                                    }
                                    return row;
                                };
                    }
                    return transfer;
                }
                set { transfer = value; }
            }

            public Dictionary<int, ExportExcel1.StyleType> CellTypes { get; set; }

            private ExportWrapper export = null;
            private DORVITECControl control = null;
            private DoubleBufferedListView listView = null;
            private string name = string.Empty;
            private ExportWrapper.Transfer transfer = null;

            public ExportUtil(string name, DORVITECControl control, DoubleBufferedListView listView)
            {
                this.initExportUtil(name, control, listView);
            }

            /// <summary>
            /// If control is null only the name is stored, and if listView is null export stays
            /// null. In both cases Export later returns without doing anything.
            /// </summary>
            public void initExportUtil(string name, DORVITECControl control, DoubleBufferedListView listView)
            {
                this.name = name;

                if (control == null) { return; }
                this.control = control;
                if (listView == null) { return; }

                this.listView = listView;
                // Transfer and CellTypes are read at this point. Assigning either one afterwards
                // has no effect until initExportUtil runs again, and when called from the
                // constructor CellTypes is still null here.
                export = new ExportWrapper(Transfer);
                export.CellTypes = this.CellTypes;
                export.Success += delegate
                {
                    // BeginInvoke queues the message box on the control's UI thread without
                    // blocking whoever raised the event; the object argument is not used.
                    this.control.BeginInvoke(new Action<object>(o =>
                    {
                        JALRITIA.DORVITEC.Controls.MessageBox.Show(this.control, "操作成功!", "提示", MessageBoxIcon.Asterisk, "确定");
                    }), this.control);
                };
                export.Fail += delegate(string msg,int code)
                {
                    this.control.BeginInvoke(new Action<object>(o =>
                    {
                        JALRITIA.DORVITEC.Controls.MessageBox.Show(this.control, msg, "提示", MessageBoxIcon.Exclamation, "确定");
                    }), this.control);
                };
            }


            public void Export()
            {
                if (listView == null)
                { return; }

                List<string> columnHeaders = new List<string>();
                for (int i = 0; i < listView.Columns.Count; i++)
                {
                    columnHeaders.Add(listView.Columns[i].Text);
                }

                // An empty name leaves ExportWrapper's own Name unchanged.
                if (!string.IsNullOrEmpty(name))
                {
                    export.Name = name;
                }

                // Rows are written only when CreateExcelFile reports success, and it is sized by
                // the current item count and headers.
                if (export.CreateExcelFile(listView.Items.Count, columnHeaders)) { export.Export(listView.Items); };
            }
        }
    }
}
