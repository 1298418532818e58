/*
 * Checks the shared controls through their visible behaviour: the index the message box returns,
 * NumberTextBox key filtering, list sorting with fixed bottom rows, activation passed through
 * nested pages, layout save and restore, and spreadsheet export. Message boxes are modal, so
 * Answer starts a WinForms timer before showing one, and the timer acts from inside the box's own
 * message loop. Box and Page are small subclasses: Box feeds typed keys through the protected key
 * handler, and Page logs activation calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Controls;
using Xunit;
using Form = JALRITIA.DORVITEC.Controls.Form;
using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;

namespace Controls.Tests
{
    public class ControlsTests
    {
        private static IEnumerable<Control> All(Control c)
        {
            // Depth first, each control followed by its descendants, so buttons nested in panels
            // are found too.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        /// <summary>Shows a box and, once it is open, clicks the button with the given caption (null: presses Esc).</summary>
        private static int Answer(Func<int> show, string click)
        {
            // A WinForms timer ticks on this thread during the modal loop that show starts, so it
            // can reach the box while show is still blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Found by the form name MessageBox; ticks that run before the box opens do
                // nothing.
                System.Windows.Forms.Form box = Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.Name == "MessageBox");
                if (box == null) return;
                // Stopped before acting, so only one click or close happens.
                timer.Stop();
                if (click == null) box.Close();
                else All(box).OfType<Button>().First(b => b.Text == click).PerformClick();
            };
            timer.Start();
            // Blocks until the box closes; the timer's click or close happens during this call.
            int result = show();
            timer.Dispose();
            return result;
        }

        [Fact]
        public void MessageBoxReturnsTheIndexOfTheClickedButtonAndTheLastOneWhenClosed()
        {
            // Clicking the second of three buttons returns its zero-based index 1, even though 2
            // is passed as the default.
            Assert.Equal(1, Answer(() => MessageBox.Show(null, "确定退出？", "询问", MessageBoxIcon.Question, new[] { "退出(&O)", "注销(&R)", "取消(&C)" }, 2, false), "注销(&R)"));
            // Closing a two-button box without a click returns 1, the index of its last button.
            Assert.Equal(1, Answer(() => MessageBox.Show("是否撤销?", "询问", new[] { "是(&Y)", "否(&N)" }), null));
        }

        private class Box : NumberTextBox
        {
            /// <summary>
            /// Feeds each char through OnKeyPress and appends only the ones left unhandled, then
            /// moves the caret to the end, which mimics typing at the end of the text.
            /// </summary>
            public string Type(string keys)
            {
                foreach (char k in keys)
                {
                    KeyPressEventArgs e = new KeyPressEventArgs(k);
                    OnKeyPress(e);
                    if (!e.Handled) { Text += k; SelectionStart = Text.Length; }
                }
                return Text;
            }
        }

        /// <summary>
        /// Worked cases: with max 100, typing 1005 keeps 100, because the last 5 would make 1005.
        /// With min -50, typing -60 stops at -6, because -60 is below the limit.
        /// </summary>
        [Theory]
        [InlineData(true, true, long.MinValue, long.MaxValue, "12a.345", "12.34")] // digits only, Decimals = 2
        [InlineData(true, true, long.MinValue, long.MaxValue, "1-2", "12")]        // sign only in front
        [InlineData(true, false, long.MinValue, long.MaxValue, "-5", "5")]
        [InlineData(false, true, long.MinValue, long.MaxValue, "1.5", "15")]
        [InlineData(true, true, long.MinValue, 100, "1005", "100")]
        [InlineData(true, true, -50, long.MaxValue, "-60", "-6")]
        public void NumberTextBoxTakesOnlyNumbersWithinItsLimits(bool decimals, bool negative, long min, long max, string typed, string shown)
        {
            Box box = new Box { DecimalEnabled = decimals, NegativeEnabled = negative, MinValue = min, MaxValue = max };
            Assert.Equal(shown, box.Type(typed));
        }

        [Fact]
        public void ListSortsByColumnNumbersAndKeepsTheBottomRows()
        {
            DoubleBufferedListView list = new DoubleBufferedListView();
            list.Columns.Add("name");
            list.Columns.Add("qty");
            // The last two rows are totals that must stay at the bottom.
            foreach (string[] row in new[] { new[] { "a", "9" }, new[] { "b", "10" }, new[] { "c", "-1" }, new[] { "sumBuy", "18" }, new[] { "sumSell", "0" } })
                list.Items.Add(new ListViewItem(row));
            // Column 1 compares as numbers, so 10 sorts after 9 rather than before it, as it would
            // as text.
            list.SetColumnComparer(list.NumberComparer, 1);
            list.UnSortBottomRows = 2;

            // First sort is ascending (-1, 9, 10); the two bottom rows stay where they are.
            list.Sort(1);
            Assert.Equal("c a b sumBuy sumSell", string.Join(" ", list.Items.Cast<ListViewItem>().Select(i => i.Text)));
            // Sorting the same column again reverses the order.
            list.Sort(1);
            Assert.Equal("b a c sumBuy sumSell", string.Join(" ", list.Items.Cast<ListViewItem>().Select(i => i.Text)));
        }

        private class Page : DORVITECControl
        {
            public List<string> Log;

            protected override void OnActive(object sender, object messageSender, object datas)
            {
                base.OnActive(sender, messageSender, datas);
                Log.Add(Name + "+");
            }

            protected override void OnInactive(object sender)
            {
                // Does not call the base; it only logs.
                Log.Add(Name + "-");
            }
        }

        [Fact]
        public void ActivationReachesTheShownPagesAndInactivationAllPages()
        {
            List<string> log = new List<string>();
            Panel host = new Panel();
            // hidden is not visible, so activation must skip it while inactivation still reaches
            // it.
            Page a = new Page { Name = "a", Log = log }, hidden = new Page { Name = "hidden", Log = log, Visible = false };
            Page inner = new Page { Name = "inner", Log = log };
            // a is nested inside a plain panel, so the walk must pass through controls that are
            // not pages.
            host.Controls.Add(new Panel { Controls = { a } });
            host.Controls.Add(hidden);
            // inner is inside page a, so activation must also go down into pages.
            a.Controls.Add(inner);
            int raised = 0;
            inner.Active += (s, e) => raised++;

            DORVITECControl.FireActive(host, this, null, null);
            // Parent comes before child, and the hidden page is absent.
            Assert.Equal(new[] { "a+", "inner+" }, log);
            // The Active event handler on inner ran exactly once.
            Assert.Equal(1, raised);
            log.Clear();
            DORVITECControl.FireInactive(host, this);
            // Inactivation reaches every page, visible or not: a, then its child inner, then
            // hidden.
            Assert.Equal(new[] { "a-", "inner-", "hidden-" }, log);
        }

        private static Form LayoutForm(out SplitContainer split)
        {
            // The second form is built the same way, so the saved layout can be applied to it.
            // Manual start position makes the form use its given Bounds.
            Form form = new Form { Name = "LayoutForm", CanSaveAttribute = true, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(10, 10, 400, 300) };
            split = new SplitContainer { Name = "split", Dock = DockStyle.Fill };
            form.Controls.Add(split);
            form.Controls.SetChildIndex(split, 0);
            return form;
        }

        [Fact]
        public void AttributeSaverRestoresTheSavedLayoutFromItsFile()
        {
            // A new folder per run, with a user folder and file name, so no earlier layout can be
            // read.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "u1", "Attributes");
            // Needed for the splitter distance to be saved along with the bounds.
            AttributeSaver.AutoSaveSplitContainer = true;
            SplitContainer split;
            Form form = LayoutForm(out split);
            form.Show();
            form.Bounds = new Rectangle(50, 60, 420, 320);
            split.SplitterDistance = 123;
            // The layout is captured when the form closes, before SaveTo writes the file.
            form.Close();
            AttributeSaver.SaveTo(file);
            // Loading a file that does not exist must not throw.
            AttributeSaver.LoadFrom(file + ".missing");
            AttributeSaver.LoadFrom(file);

            form = LayoutForm(out split);
            form.Show();
            // The new form must open with the saved bounds and splitter distance, not the values
            // it was built with.
            Assert.Equal(new Rectangle(50, 60, 420, 320), form.Bounds);
            Assert.Equal(123, split.SplitterDistance);
            form.Close();
        }

        [Fact]
        public void ExportWritesTheRowsToASpreadsheetOrReportsTheFailure()
        {
            ListView list = new ListView();
            list.Items.Add(new ListViewItem(new[] { "a<b", "1,234.5" }));
            string file = Path.GetTempFileName(), failed = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // The row builder copies each subitem's text into the row array and returns it.
            ExportWrapper export = new ExportWrapper((row, source, len) => { for (int i = 0; i < len; i++) row[i] = source.SubItems[i].Text; return row; })
            {
                // Column 1 is written as a number, so "1,234.5" is expected as 1234.5 without the
                // comma.
                CellTypes = new Dictionary<int, ExportExcel1.StyleType> { { 1, ExportExcel1.StyleType.Number } }
            };
            // Export finishes off this thread; either outcome sets done, which the test waits on.
            export.Success += delegate { done.Set(); };
            export.Fail += (msg, code) => { failed = msg; done.Set(); };

            Assert.True(export.CreateExcelFile(file, new List<string> { "名称", "数量" }));
            export.Export(list.Items);
            Assert.True(done.WaitOne(5000));
            string xml = File.ReadAllText(file);
            Assert.Contains("<Data ss:Type=\"String\">名称</Data>", xml);
            // Cell text is XML-escaped, so '<' becomes &lt;.
            Assert.Contains("<Data ss:Type=\"String\">a&lt;b</Data></Cell><Cell><Data ss:Type=\"Number\">1234.5</Data>", xml);

            done.Reset();
            // The temp file is a file, not a folder, so a path below it cannot be created. The
            // failure has to come through Fail, and the return value is not checked.
            export.CreateExcelFile(Path.Combine(file, "no", "x.xml"), new List<string> { "名称", "数量" });
            export.Export(list.Items);
            Assert.True(done.WaitOne(5000));
            Assert.NotNull(failed);
        }
    }
}
