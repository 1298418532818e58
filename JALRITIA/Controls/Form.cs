using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Controls
{
    /// <summary>
    /// The top bar of a Form: icon and caption on the left, the window buttons and added items on the right.
    /// The window drags by it.
    /// </summary>
    public class WindowTopBar : ToolStrip
    {
        public WindowTopBar()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            RenderMode = ToolStripRenderMode.System;
            AutoSize = false;
            Dock = DockStyle.Top;
            Height = 29;
            Padding = new Padding(2, 0, 2, 0);
            CanOverflow = false;
        }
    }

    /// <summary>
    /// A borderless window with its own top bar. The bar is kept the last child, so it docks first and
    /// every docked control, added at any time, stands below it.
    /// </summary>
    public class Form : System.Windows.Forms.Form
    {
        private const int EDGE = 4;
        private readonly WindowTopBar topBar = new WindowTopBar();
        private readonly ToolStripLabel iconItem = new ToolStripLabel { DisplayStyle = ToolStripItemDisplayStyle.Image, ImageScaling = ToolStripItemImageScaling.SizeToFit };
        private readonly ToolStripLabel captionItem = new ToolStripLabel();
        private readonly ToolStripButton closeItem = new ToolStripButton("×") { Alignment = ToolStripItemAlignment.Right, ToolTipText = "关闭" };
        private readonly ToolStripButton maxItem = new ToolStripButton("□") { Alignment = ToolStripItemAlignment.Right, ToolTipText = "最大化" };
        private readonly ToolStripButton minItem = new ToolStripButton("—") { Alignment = ToolStripItemAlignment.Right, ToolTipText = "最小化" };
        private bool resizeable = true;

        public Form()
        {
            FormBorderStyle = FormBorderStyle.None;
            // The screens are laid out for this font (their AutoScaleDimensions, 7 x 17, are its size) and scale from it.
            Font = new Font("微软雅黑", 9F);
            WindowAnimateDelay = 200;
            topBar.Items.AddRange(new ToolStripItem[] { iconItem, captionItem, closeItem, maxItem, minItem });
            closeItem.Click += (s, e) => Close();
            minItem.Click += (s, e) => WindowState = FormWindowState.Minimized;
            maxItem.Click += (s, e) => WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            MouseEventHandler drag = (s, e) =>
            {
                if (e.Button != MouseButtons.Left) return;
                // Mono raises the bar's MouseDown for a press on an item too: a button keeps its click.
                if (s == topBar && topBar.GetItemAt(e.Location) is ToolStripButton) return;
                topBar.Capture = false;
                Win32.SendMessage(Handle, Win32.WM_NCLBUTTONDOWN, Win32.HTCAPTION, 0);
            };
            topBar.MouseDown += drag;
            iconItem.MouseDown += drag;
            captionItem.MouseDown += drag;
            topBar.DoubleClick += (s, e) => { if (MaximizeBox && resizeable) maxItem.PerformClick(); };
            Controls.Add(topBar);
        }

        [DefaultValue(null)]
        public Image TopWindowBackgroundImage { get { return topBar.BackgroundImage; } set { topBar.BackgroundImage = value; } }

        [DefaultValue(ImageLayout.Tile)]
        public ImageLayout TopWindowBackgroundImageLayout { get { return topBar.BackgroundImageLayout; } set { topBar.BackgroundImageLayout = value; } }

        /// <summary>Space the bar takes at the top of the window; children below it start at this y.</summary>
        [Browsable(false)]
        public int TopWindowBarHeight { get { return barVisible ? topBar.Height : 0; } }

        public Size TopWindowBarSize { get { return topBar.Size; } set { topBar.Size = value; } }

        [DefaultValue(true)]
        public bool TopWindowBarVisible { get { return barVisible; } set { barVisible = topBar.Visible = value; } }
        private bool barVisible = true;

        public int TopWindowBarWidth { get { return topBar.Width; } set { topBar.Width = value; } }

        [DefaultValue(true)]
        public bool CloseableBox { get { return closeItem.Available; } set { closeItem.Available = value; } }

        [DefaultValue(true)]
        public bool IconVisible { get { return iconItem.Available; } set { iconItem.Available = value; } }

        /// <summary>The window can be resized by its edges and maximized.</summary>
        [DefaultValue(true)]
        public bool Resizeable { get { return resizeable; } set { resizeable = value; UpdateButtons(); } }

        /// <summary>Bounds (and split containers) are restored from and kept in AttributeSaver under the Name.</summary>
        [DefaultValue(false)]
        public bool CanSaveAttribute { get; set; }

        /// <summary>AnimateWindow flags used when the window shows / closes (Windows only).</summary>
        [DefaultValue(0)]
        public int WindowAnimateShowType { get; set; }

        [DefaultValue(0)]
        public int WindowAnimateCloseType { get; set; }

        [DefaultValue(200)]
        public int WindowAnimateDelay { get; set; }

        public void AddTopWindowBarItem(ToolStripItem item)
        {
            // Right-aligned items are laid out right to left, so they stand left of the window buttons.
            topBar.Items.Add(item);
        }

        public void RemoveTopWindowBarItem(ToolStripItem item)
        {
            topBar.Items.Remove(item);
        }

        private void UpdateButtons()
        {
            maxItem.Available = MaximizeBox && resizeable;
            minItem.Available = MinimizeBox;
            captionItem.Text = Text;
            iconItem.Image = Icon == null ? null : Icon.ToBitmap();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            captionItem.Text = Text;
            base.OnTextChanged(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            UpdateButtons();
            base.OnLoad(e);
            if (CanSaveAttribute)
                AttributeSaver.Active(this, this);
            Win32.AnimateWindow(Handle, WindowAnimateDelay, WindowAnimateShowType);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != topBar && Controls.Contains(topBar))
                Controls.SetChildIndex(topBar, Controls.Count - 1);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (IsHandleCreated)
                Win32.EnableWindow(Handle, Enabled);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel) return;
            if (CanSaveAttribute)
                AttributeSaver.Save(this, this);
            if (Visible)
                Win32.AnimateWindow(Handle, WindowAnimateDelay, WindowAnimateCloseType);
        }

        // Resizing by the edges left free by Padding.
        private AnchorStyles EdgesAt(Point p)
        {
            AnchorStyles a = AnchorStyles.None;
            if (!resizeable || WindowState != FormWindowState.Normal) return a;
            if (p.X < EDGE) a |= AnchorStyles.Left;
            if (p.X >= ClientSize.Width - EDGE) a |= AnchorStyles.Right;
            if (p.Y < EDGE) a |= AnchorStyles.Top;
            if (p.Y >= ClientSize.Height - EDGE) a |= AnchorStyles.Bottom;
            return a;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            AnchorStyles a = EdgesAt(e.Location);
            bool h = (a & (AnchorStyles.Left | AnchorStyles.Right)) != 0, v = (a & (AnchorStyles.Top | AnchorStyles.Bottom)) != 0;
            Cursor = h && v ? (a == (AnchorStyles.Left | AnchorStyles.Top) || a == (AnchorStyles.Right | AnchorStyles.Bottom) ? Cursors.SizeNWSE : Cursors.SizeNESW)
                : h ? Cursors.SizeWE : v ? Cursors.SizeNS : Cursors.Default;
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            AnchorStyles a = EdgesAt(e.Location);
            if (e.Button == MouseButtons.Left && a != AnchorStyles.None)
            {
                Size min = MinimumSize;
                Win32.Track(this, (b, dx, dy) =>
                {
                    int l = b.Left, t = b.Top, r = b.Right, btm = b.Bottom;
                    if ((a & AnchorStyles.Left) != 0) l = Math.Min(l + dx, r - min.Width);
                    if ((a & AnchorStyles.Right) != 0) r = Math.Max(r + dx, l + min.Width);
                    if ((a & AnchorStyles.Top) != 0) t = Math.Min(t + dy, btm - min.Height);
                    if ((a & AnchorStyles.Bottom) != 0) btm = Math.Max(btm + dy, t + min.Height);
                    return Rectangle.FromLTRB(l, t, r, btm);
                });
            }
            base.OnMouseDown(e);
        }
    }
}
