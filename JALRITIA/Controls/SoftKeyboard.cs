/*
 * Builds a grid of buttons from four row strings and routes each click to Press, which toggles
 * shift and relabels the keys, closes the window, or edits DistControl's text. The window is never
 * activated, so the target keeps the focus and Press edits at its caret and selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Controls
{
    /// <summary>
    /// On-screen keyboard window. Its keys type into DistControl without taking the focus from it:
    /// a character replaces the selection, ← deletes the character before the caret, ⇧ switches case
    /// and ↵ closes the keyboard.
    /// </summary>
    public class SoftKeyboard : Form
    {
        /// <summary>
        /// Each row is offset half a key further right than the one above, giving the staggered
        /// layout; the longest row has 14 keys.
        /// </summary>
        private static readonly string[] rows = { "`1234567890-=←", "qwertyuiop[]\\", "asdfghjkl;'↵", "⇧zxcvbnm,./" };
        private const string shifted = "~!@#$%^&*()_+{}|:\"<>?";
        private const string plain = "`1234567890-=[]\\;',./";
        private bool shift;

        public SoftKeyboard()
        {
            Text = "软键盘";
            ShowInTaskbar = false;
            MaximizeBox = MinimizeBox = Resizeable = false;
            IconVisible = false;
            StartPosition = FormStartPosition.Manual;
            const int key = 28;
            for (int r = 0; r < rows.Length; r++)
            {
                for (int c = 0; c < rows[r].Length; c++)
                {
                    Button b = new Button
                    {
                        Text = rows[r][c].ToString(), Size = new Size(key, key), UseMnemonic = false, TabStop = false,
                        Location = new Point(4 + r * key / 2 + c * key, TopWindowBarHeight + 4 + r * key), UseVisualStyleBackColor = true
                    };
                    // Types the button's current caption, so after ⇧ the shifted character is the
                    // one sent.
                    b.Click += (s, e) => Press(((Button)s).Text[0]);
                    Controls.Add(b);
                }
            }
            // Fits the 14-key row plus the largest stagger, 3 * 28 / 2 = 42, giving 8 + 42 + 392 =
            // 442 pixels of width.
            ClientSize = new Size(8 + 3 * key / 2 + 14 * key, TopWindowBarHeight + 8 + rows.Length * key);
        }

        public Control DistControl { get; set; }

        protected override bool ShowWithoutActivation { get { return true; } }

        private void Press(char k)
        {
            if (k == '⇧')
            {
                shift = !shift;
                foreach (Control c in Controls)
                    if (c is Button && c.Text.Length == 1 && c.Text[0] != '←' && c.Text[0] != '↵' && c.Text[0] != '⇧')
                        c.Text = Convert(c.Text[0]).ToString();
                return;
            }
            if (k == '↵') { Close(); return; }
            TextBoxBase box = DistControl as TextBoxBase;
            if (box == null)
            {
                if (DistControl != null && k != '←') DistControl.Text += k;
                return;
            }
            // With nothing selected, ← first selects the character before the caret, so clearing
            // the selection deletes it; other keys replace the selection only while TextLength
            // minus SelectionLength is under MaxLength, so 5 of 5 characters blocks typing but 5
            // with 2 selected allows it.
            if (k == '←')
            {
                if (box.SelectionLength == 0 && box.SelectionStart > 0)
                    box.Select(box.SelectionStart - 1, 1);
                box.SelectedText = "";
            }
            else if (box.MaxLength <= 0 || box.TextLength - box.SelectionLength < box.MaxLength)
                box.SelectedText = k.ToString();
        }

        private char Convert(char c)
        {
            int i;
            if (char.IsLetter(c)) return shift ? char.ToUpper(c) : char.ToLower(c);
            // plain and shifted are parallel strings: '1' at index 1 of plain pairs with '!' at
            // index 1 of shifted.
            if (shift && (i = plain.IndexOf(c)) >= 0) return shifted[i];
            if (!shift && (i = shifted.IndexOf(c)) >= 0) return plain[i];
            return c;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Below the box it types into.
            if (DistControl != null)
                Location = DistControl.PointToScreen(new Point(0, DistControl.Height));
            base.OnLoad(e);
        }
    }
}
