/*
 * Keeps window layout in a single locked in-memory dictionary that every method shares. The usual
 * order is LoadFrom at start-up, Active when a form loads, Save when it closes, and SaveTo to
 * persist. Key builds each entry's name from the owner and the control path, and Splits supplies
 * the nested SplitContainers whose splitters are stored when AutoSaveSplitContainer is on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Controls
{
    /// <summary>
    /// Keeps window layout between runs: the bounds and state of forms (Form.CanSaveAttribute) and,
    /// with AutoSaveSplitContainer, the splitter of each SplitContainer. Save reads a control into
    /// memory, Active puts it back; SaveTo / LoadFrom write and read the "key=value" file. Keys are
    /// the owner's name and the path of control names below it.
    /// </summary>
    public static class AttributeSaver
    {
        /// <summary>
        /// Every public method locks this dictionary, so forms can save and restore while another
        /// thread loads or writes the file.
        /// </summary>
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static bool AutoSaveSplitContainer { get; set; }

        public static void LoadFrom(string file)
        {
            lock (values)
            {
                // The store is cleared first, so a missing file leaves it empty instead of keeping
                // older values.
                values.Clear();
                if (!File.Exists(file)) return;
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    // Each line splits at its first '=', so a value may itself contain '='. Lines
                    // with no '=' or a leading '=' are skipped, and a later duplicate key
                    // overwrites an earlier one; "Main/0.Splitter=240" gives the key
                    // "Main/0.Splitter" and the value "240".
                    int i = line.IndexOf('=');
                    if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                }
            }
        }

        public static void SaveTo(string file)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            // Creates the target folder if needed, so saving into a new settings folder does not
            // fail.
            Directory.CreateDirectory(dir);
            lock (values)
                File.WriteAllLines(file, values.OrderBy(kv => kv.Key).Select(kv => kv.Key + "=" + kv.Value).ToArray(), Encoding.UTF8);
        }

        private static string Key(Control c, object owner)
        {
            Control top = owner as Control;
            string path = "";
            // Walks up from c to the owner (excluding it), prepending each name. An unnamed
            // control uses its index among its parent's children, or its type name when it has no
            // parent. For example, form "Main" holding panel "left" with an unnamed SplitContainer
            // at index 0 gives "Main/left/0".
            for (Control p = c; p != null && p != top; p = p.Parent)
                path = "/" + (string.IsNullOrEmpty(p.Name) ? p.Parent == null ? p.GetType().Name : p.Parent.Controls.GetChildIndex(p).ToString() : p.Name) + path;
            // The prefix is the owner's Name, or its full type name when the Name is empty, or
            // Convert.ToString(owner) when the owner is not a Control.
            return (top == null ? Convert.ToString(owner) : string.IsNullOrEmpty(top.Name) ? top.GetType().FullName : top.Name) + path;
        }

        private static IEnumerable<SplitContainer> Splits(Control c)
        {
            foreach (Control child in c.Controls)
            {
                if (child is SplitContainer) yield return (SplitContainer)child;
                // Recurses depth-first, so SplitContainers nested inside another one's panels are
                // found too.
                foreach (SplitContainer s in Splits(child)) yield return s;
            }
        }

        /// <summary>Keeps the layout of c (and the controls in it) in memory.</summary>
        public static void Save(Control c, object owner)
        {
            lock (values)
            {
                System.Windows.Forms.Form form = c as System.Windows.Forms.Form;
                if (form != null)
                {
                    // RestoreBounds keeps the normal-size rectangle when the form is maximized.
                    // The fifth number is 1 only for maximized, e.g. "10,20,800,600,1".
                    var b = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
                    values[Key(c, owner) + ".Bounds"] = string.Join(",", new object[] { b.X, b.Y, b.Width, b.Height,
                        form.WindowState == FormWindowState.Maximized ? 1 : 0 }.Select(o => o.ToString()).ToArray());
                }
                if (AutoSaveSplitContainer)
                    foreach (SplitContainer s in Splits(c))
                        values[Key(s, owner) + ".Splitter"] = s.SplitterDistance.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Puts back the layout kept for c, where there is one.</summary>
        public static void Active(Control c, object owner)
        {
            string v;
            lock (values)
            {
                System.Windows.Forms.Form form = c as System.Windows.Forms.Form;
                if (form != null && values.TryGetValue(Key(c, owner) + ".Bounds", out v))
                {
                    // The value must hold the five integers Save wrote; int.Parse throws on
                    // anything else.
                    int[] n = v.Split(',').Select(int.Parse).ToArray();
                    // Manual start position makes the form keep the Bounds set here instead of
                    // being placed by its start-position setting.
                    form.StartPosition = FormStartPosition.Manual;
                    form.Bounds = new System.Drawing.Rectangle(n[0], n[1], n[2], n[3]);
                    // Maximizing after setting Bounds makes restore-down return to the saved
                    // rectangle.
                    if (n[4] == 1) form.WindowState = FormWindowState.Maximized;
                }
                if (AutoSaveSplitContainer)
                    foreach (SplitContainer s in Splits(c))
                        if (values.TryGetValue(Key(s, owner) + ".Splitter", out v))
                        {
                            int d = int.Parse(v, CultureInfo.InvariantCulture);
                            int size = s.Orientation == Orientation.Vertical ? s.Width : s.Height;
                            // Only distances within the allowed range are applied. For example,
                            // width 500, minimum sizes 25 and splitter 4 allow 25 through 446, so
                            // a saved 460 is skipped and the current distance stays.
                            if (d >= s.Panel1MinSize && d <= size - s.Panel2MinSize - s.SplitterWidth)
                                s.SplitterDistance = d;
                        }
            }
        }
    }
}
