/*
 * Lays out the status strip's labels and pictures by docking and keeps them current: public
 * setters store a value and push it to the controls through UI, which hands the work to the
 * control's thread when needed. A 200 ms timer refreshes the server clock, extrapolated from the
 * last ServerTime set, counts down the red flash of the network text, and scrolls bulletins taken
 * one at a time from a locked queue that AddBulletin fills. Clicking the bulletin count or its
 * icon raises BulletinCountClicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Controls
{
    /// <summary>
    /// Bottom bar of the main window: market state, scrolling bulletins, bulletin count, network delay,
    /// user and server time. Setters may be called from other threads.
    /// </summary>
    public class StatusBar : UserControl
    {
        public class State
        {
            public string Value { get; set; }
        }

        /// <summary>Market state (Image, Value) and the state of single contracts by contract id.</summary>
        public class States : Dictionary<string, State>
        {
            public Image Image { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// FlashNetworkStatus shows only Desc from each entry.
        /// </summary>
        public class NetworkDelay
        {
            public long UpDelay { get; set; }
            public long DownDelay { get; set; }
            public string Desc { get; set; }
        }

        public class NetworkStates : Dictionary<string, NetworkDelay>
        {
        }

        private readonly PictureBox stateImage = new PictureBox { Dock = DockStyle.Left, Width = 18, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Transparent };
        private readonly Label stateText = new Label { Dock = DockStyle.Left, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label bulletin = new Label { Dock = DockStyle.Fill, AutoEllipsis = false, TextAlign = ContentAlignment.MiddleLeft };
        private readonly PictureBox bulletinImage = new PictureBox { Name = "bulletinImage", Dock = DockStyle.Right, Width = 18, Cursor = Cursors.Hand, BackColor = Color.Transparent };
        private readonly Label bulletinCount = new Label { Name = "bulletinCount", Dock = DockStyle.Right, AutoSize = true, Cursor = Cursors.Hand, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label network = new Label { Dock = DockStyle.Right, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly PictureBox userImage = new PictureBox { Dock = DockStyle.Right, Width = 18, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Transparent };
        private readonly Label user = new Label { Dock = DockStyle.Right, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label time = new Label { Dock = DockStyle.Right, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolTip tip = new ToolTip();
        private readonly Timer timer = new Timer { Interval = 200 };
        /// <summary>
        /// Text and importance of each bulletin not yet shown, shared between AddBulletin callers
        /// and Tick, so both take its lock.
        /// </summary>
        private readonly Queue<KeyValuePair<string, bool>> bulletins = new Queue<KeyValuePair<string, bool>>();
        private States status;
        private DateTime serverTime, serverTimeSetAt = DateTime.Now;
        /// <summary>
        /// bulletinOffset is the scroll position in pixels from the label's left edge; flashTicks
        /// counts the ticks left in the network flash.
        /// </summary>
        private int bulletinCountValue, bulletinOffset, flashTicks;
        private string bulletinText = "";

        public event EventHandler<EventArgs> BulletinCountClicked;

        public StatusBar()
        {
            BackColor = Color.Transparent;
            // Docking runs from the last child to the first, so time takes the far right and user,
            // userImage, network, bulletinCount and bulletinImage stack leftward; stateImage docks
            // left before stateText, and bulletin, first in the list, fills the middle.
            Controls.AddRange(new Control[] { bulletin, stateText, stateImage, bulletinImage, bulletinCount, network, userImage, user, time });
            bulletinImage.Image = SystemIcons.Information.ToBitmap();
            bulletinImage.SizeMode = PictureBoxSizeMode.Zoom;
            bulletinCount.Click += (s, e) => { if (BulletinCountClicked != null) BulletinCountClicked(this, e); };
            bulletinImage.Click += (s, e) => { if (BulletinCountClicked != null) BulletinCountClicked(this, e); };
            timer.Tick += (s, e) => Tick();
            timer.Start();
        }

        /// <summary>
        /// Uses BeginInvoke, which returns without waiting; on the control's own thread, or before
        /// the handle exists, the action runs at once on the caller's thread.
        /// </summary>
        private void UI(Action a)
        {
            if (InvokeRequired && IsHandleCreated) BeginInvoke(a); else a();
        }

        [DefaultValue(null)]
        public States Status
        {
            get { return status; }
            set
            {
                status = value;
                UI(() =>
                {
                    stateImage.Image = value == null ? null : value.Image;
                    stateText.Text = value == null ? "" : value.Value;
                    // The tooltip lists one line per contract as id: state.
                    tip.SetToolTip(stateText, value == null ? "" : string.Join("\r\n", value.Select(kv => kv.Key + ": " + (kv.Value == null ? "" : kv.Value.Value)).ToArray()));
                });
            }
        }

        /// <summary>The shown clock runs on from the last server time set.</summary>
        public DateTime ServerTime
        {
            // Set to 09:30:00 and read 12 seconds later, this returns 09:30:12.
            get { return serverTime + (DateTime.Now - serverTimeSetAt); }
            set { serverTime = value; serverTimeSetAt = DateTime.Now; UI(ShowTime); }
        }

        [DefaultValue(null)]
        public Image UserImage { get { return userImage.Image; } set { UI(() => userImage.Image = value); } }

        [DefaultValue("")]
        public string UserName { get { return user.Text; } set { UI(() => user.Text = value); } }

        public int BulletinCount
        {
            get { return bulletinCountValue; }
            set { bulletinCountValue = value; UI(() => bulletinCount.Text = value.ToString()); }
        }

        /// <summary>
        /// Queues a bulletin for the scrolling line; important ones (the market's, kept unread) are shown in red
        /// and counted in BulletinCount until read.
        /// </summary>
        public void AddBulletin(string text, bool important)
        {
            lock (bulletins) bulletins.Enqueue(new KeyValuePair<string, bool>(text, important));
            // Goes through the property so the count label is refreshed as well.
            if (important) BulletinCount++;
        }

        /// <summary>Shows each link's delay text and flashes it for a moment.</summary>
        public void FlashNetworkStatus(NetworkStates states)
        {
            string text = string.Join("  ", states.Select(kv => kv.Key + " " + (kv.Value == null ? "" : kv.Value.Desc)).ToArray());
            UI(() => { network.Text = text; flashTicks = 4; });
        }

        private void ShowTime()
        {
            time.Text = ServerTime.ToString("HH:mm:ss");
        }

        private void Tick()
        {
            ShowTime();
            // Starting from 4, the ticks leave 3, 2, 1, 0, so the text goes red, normal, red,
            // normal: two flashes in 800 ms, ending in the normal color.
            if (flashTicks > 0)
                network.ForeColor = --flashTicks % 2 == 1 ? Color.Red : ForeColor;
            // The current bulletin scrolls out to the left; then the next one starts at the right.
            if (bulletinOffset <= -TextRenderer.MeasureText(bulletinText, bulletin.Font).Width)
            {
                // With the queue empty, bulletinText is kept and the same bulletin scrolls in
                // again.
                lock (bulletins)
                {
                    if (bulletins.Count > 0)
                    {
                        KeyValuePair<string, bool> next = bulletins.Dequeue();
                        bulletinText = next.Key ?? "";
                        bulletin.ForeColor = next.Value ? Color.Red : ForeColor;
                    }
                }
                bulletinOffset = bulletin.Width;
            }
            // 6 pixels per 200 ms tick, i.e. 30 pixels a second.
            bulletinOffset -= 6;
            // While the offset is positive, left padding pushes the text in from the right; once
            // negative, the padding is 0 and Cut drops the characters already scrolled past.
            bulletin.Padding = new Padding(Math.Max(0, bulletinOffset), 0, 0, 0);
            bulletin.Text = bulletinOffset >= 0 ? bulletinText : Cut(bulletinText, -bulletinOffset);
        }

        private string Cut(string text, int pixels)
        {
            int width = TextRenderer.MeasureText(text, bulletin.Font).Width;
            // Estimates characters from the whole text's average width: a 10-character text 200
            // pixels wide, cut by 50 pixels, loses 50 * 10 / 200 = 2 characters; Min keeps
            // Substring in range.
            return width <= 0 ? text : text.Substring(Math.Min(text.Length, pixels * text.Length / width));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { timer.Dispose(); tip.Dispose(); }
            base.Dispose(disposing);
        }
    }
}
