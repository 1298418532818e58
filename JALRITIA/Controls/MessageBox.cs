/*
 * Shows a modal skinned dialog with caller-chosen button captions and returns the index of the
 * button clicked. Every public overload funnels into the private Show, which builds a throwaway
 * form holding a bottom strip of buttons, an icon picture and a wrapped label, sizes it to fit,
 * runs it with ShowDialog and returns the index a click handler stored. The static image and color
 * fields are shared styling that is read on each call, so setting them affects every box shown
 * afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Controls
{
    /// <summary>
    /// Modal skinned message box. Show returns the index of the button clicked; closing the box
    /// (Esc or the close box) counts as the last button.
    /// </summary>
    public static class MessageBox
    {
        /// <summary>
        /// Shared skin for every box, copied onto each form as it is built.
        /// </summary>
        public static Image TopWindowBackgroundImage;
        public static Image BackgroundImage;
        public static ImageLayout TopWindowBackgroundLayout = ImageLayout.Tile;
        public static Image TopWindowBottomBackgroundImage;
        public static Color BackColor = Color.Empty;

        /// <summary>
        /// These overloads make the first button the default, pass no window icon and are not
        /// topmost; only the overloads taking defaultButton or topMost change that.
        /// </summary>
        public static int Show(string text, string caption, params string[] buttons)
        {
            return Show(null, text, caption, null, MessageBoxIcon.None, buttons, 0, false);
        }

        public static int Show(string text, string caption, MessageBoxIcon icon, params string[] buttons)
        {
            return Show(null, text, caption, null, icon, buttons, 0, false);
        }

        public static int Show(string text, string caption, Icon windowIcon, MessageBoxIcon icon, params string[] buttons)
        {
            return Show(null, text, caption, windowIcon, icon, buttons, 0, false);
        }

        public static int Show(IWin32Window owner, string text, string caption, MessageBoxIcon icon, params string[] buttons)
        {
            return Show(owner, text, caption, null, icon, buttons, 0, false);
        }

        public static int Show(IWin32Window owner, string text, string caption, MessageBoxIcon icon, string[] buttons, int defaultButton)
        {
            return Show(owner, text, caption, null, icon, buttons, defaultButton, false);
        }

        public static int Show(IWin32Window owner, string text, string caption, MessageBoxIcon icon, string[] buttons, int defaultButton, bool topMost)
        {
            return Show(owner, text, caption, null, icon, buttons, defaultButton, topMost);
        }

        /// <summary>
        /// MessageBoxIcon.None, and any value not listed, gives null, which leaves the icon area as
        /// a 10-pixel margin.
        /// </summary>
        private static Icon IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }

        private static int Show(IWin32Window owner, string text, string caption, Icon windowIcon, MessageBoxIcon icon, string[] buttons, int defaultButton, bool topMost)
        {
            // With no captions a single default button is supplied, so bs is never empty and the
            // default-button clamp below always has an index to pick.
            if (buttons == null || buttons.Length == 0)
                buttons = new string[] { "确定" };
            // Starts as the last index, so closing with Esc or the close box returns it; a button
            // click overwrites it.
            int result = buttons.Length - 1;
            using (Form box = new Form())
            {
                box.Text = caption;
                box.Name = "MessageBox";
                box.ShowInTaskbar = owner == null;
                box.MaximizeBox = box.MinimizeBox = box.Resizeable = false;
                box.TopMost = topMost;
                box.KeyPreview = true;
                box.IconVisible = windowIcon != null;
                if (windowIcon != null) box.Icon = windowIcon;
                box.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
                box.TopWindowBackgroundImage = TopWindowBackgroundImage;
                box.TopWindowBackgroundImageLayout = TopWindowBackgroundLayout;
                box.BackgroundImage = BackgroundImage;
                box.BackgroundImageLayout = ImageLayout.Stretch;
                if (!BackColor.IsEmpty) box.BackColor = BackColor;

                FlowLayoutPanel bottom = new FlowLayoutPanel
                {
                    Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40,
                    Padding = new Padding(6), BackColor = Color.Transparent,
                    BackgroundImage = TopWindowBottomBackgroundImage, BackgroundImageLayout = ImageLayout.Stretch
                };
                Button[] bs = new Button[buttons.Length];
                // Added last to first into a right-to-left flow, where the first control added
                // sits rightmost, so captions read left to right in array order: for {Yes, No}, No
                // sits at the right.
                for (int i = buttons.Length - 1; i >= 0; i--)
                {
                    // A copy per iteration; without it every lambda would capture the one loop
                    // variable and each button would report -1.
                    int index = i;
                    bs[i] = new Button { Text = buttons[i], AutoSize = true, MinimumSize = new Size(75, 26), UseVisualStyleBackColor = true };
                    bs[i].Click += (s, e) => { result = index; box.Close(); };
                    bottom.Controls.Add(bs[i]);
                }
                Icon sign = IconOf(icon);
                PictureBox picture = new PictureBox { Image = sign == null ? null : sign.ToBitmap(), SizeMode = PictureBoxSizeMode.CenterImage, Dock = DockStyle.Left, Width = sign == null ? 10 : 60, BackColor = Color.Transparent };
                Label label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0), BackColor = Color.Transparent, Padding = new Padding(4, 16, 16, 16) };
                Panel body = new Panel { Dock = DockStyle.Fill, BackColor = Color.Transparent };
                body.Controls.Add(label);
                body.Controls.Add(picture);
                label.Location = new Point(picture.Width, 0);
                box.Controls.Add(body);
                box.Controls.Add(bottom);
                // Each is moved to index 0 in turn, leaving body in front and bottom behind it;
                // docking lays out back to front, so bottom takes its 40 pixels first and the Fill
                // body gets the rest.
                box.Controls.SetChildIndex(bottom, 0);
                box.Controls.SetChildIndex(body, 0);

                Size textSize = label.GetPreferredSize(new Size(420, 0));
                int buttonsWidth = 12;
                // The 12 covers the strip's padding of 6 on each side; two buttons at the 75-pixel
                // minimum with 3-pixel margins give 12 + 81 + 81 = 174.
                foreach (Button b in bs) buttonsWidth += b.GetPreferredSize(Size.Empty).Width + b.Margin.Horizontal;
                // Width is the largest of the button row, icon plus text, and 240; height stacks
                // TopWindowBarHeight, at least 60 pixels of body, and the 40-pixel strip.
                box.ClientSize = new Size(Math.Max(Math.Max(buttonsWidth, picture.Width + textSize.Width), 240),
                    box.TopWindowBarHeight + Math.Max(textSize.Height, 60) + bottom.Height);

                // An out-of-range default is clamped: -1 picks the first button, and 9 with three
                // buttons picks the third.
                Button accept = bs[Math.Max(0, Math.Min(defaultButton, bs.Length - 1))];
                box.AcceptButton = accept;
                box.ActiveControl = accept;
                box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) box.Close(); };
                if (owner == null)
                    box.ShowDialog();
                else
                    box.ShowDialog(owner);
            }
            return result;
        }
    }
}
