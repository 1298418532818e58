/*
 * Binds a user's alert sound settings to eight rows of controls and writes each change back at
 * once. OnActive reads SoundData for the user, fills every check box and path box, and only then
 * sets inited, which gates the two shared change handlers. A browse button closes the row's
 * preview and opens the shared dialog through SelectedSound. The FileOk handler built by Create
 * puts the result of SoundData.SaveSoundFile into the read-only box, whose TextChanged reaches
 * OnSoundPathChanged. That handler and OnCheckedChanged each reread SoundData, change the one
 * field that matches the sender, call InitSound and save. A picture box click plays the row's path
 * through a Sound kept in the path box's Tag, closing the previous one first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// Settings page with eight alert rows. Each row has a check box to turn the alert on or off, a
    /// picture box that previews the sound, a read-only path box and a browse button. Every change
    /// is written straight to the user's SoundData, so there is no separate save step.
    /// </summary>
    public class SoundSetPage : TradeControl
    {
        /// <summary>
        /// Set only after the first load has filled the controls. Until then the change handlers
        /// ignore the CheckedChanged and TextChanged events that loading raises.
        /// </summary>
        private bool inited;

        /// <summary>
        /// Each row is a check box, a picture box and a text box that share one name stem. The Tag
        /// of each text box holds the last preview Sound started for that row, and the click
        /// handlers close it before starting another.
        /// </summary>
        private CheckBox isOtherDealBulletin;
        private PictureBox pOtherDealBulletin;
        private TextBox otherDealBulletin;

        private CheckBox isOtherCancelBulletin;
        private PictureBox pOtherCancelBulletin;
        private TextBox otherCancelBulletin;

        private CheckBox isOtherOrderBulletin;
        private PictureBox pOtherOrderBulletin;
        private TextBox otherOrderBulletin;

        private CheckBox isCancelBulletin;
        private PictureBox pCancelBulletin;
        private TextBox cancelBulletin;

        private CheckBox isDealBulletin;
        private PictureBox pDealBulletin;
        private TextBox dealBulletin;

        private CheckBox isMarketBulletin;
        private PictureBox pMarketBulletin;
        private TextBox marketBulletin;

        /// <summary>
        /// One dialog serves every browse button. InitializeComponent sets its Filter to mp3, wma
        /// and wav files, and its Tag holds whichever FileOk handler is attached at the moment.
        /// </summary>
        private OpenFileDialog openFileDialog;
        private Button bOtherDealBulletin;
        private Button bOtherCancelBulletin;
        private Button bOtherOrderBulletin;
        private Button bCancelBulletin;
        private Button bDealBulletin;
        private Button bMarketBulletin;
        /// <summary>
        /// The two order rows are declared apart from the other six but are wired the same way in
        /// InitializeComponent. The check box goes to OnCheckedChanged, the text box to
        /// OnSoundPathChanged, and the picture box and button to their own click handlers.
        /// </summary>
        private CheckBox isOrderFail;
        private CheckBox isOrderSuccess;
        private TextBox orderFail;
        private TextBox orderSuccess;
        private Button bOrderFail;
        private Button bOrderSuccess;
        private PictureBox pOrderFail;
        private PictureBox pOrderSuccess;
        
        private IContainer components = null;

        public SoundSetPage()
        {
            // Only builds and wires the controls. No settings are read until OnActive runs, so the
            // boxes start empty and unchecked.
            InitializeComponent();
        }

        /// <summary>
        /// Loads the current user's settings into the eight rows. Datas must implement IUserData,
        /// or the explicit cast throws InvalidCastException.
        /// </summary>
        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);

            // Fetched once here for loading. The change handlers call SoundData.Get again on every
            // change rather than keeping this instance.
            SoundData data = SoundData.Get(this.Datas.UserId);

            isMarketBulletin.Checked = data.IsMarketBulletin;
            // Stored paths lack the HOME prefix, and the box shows HOME prepended to them. An
            // empty stored path shows as empty text rather than HOME alone. The handlers strip
            // HOME again before saving or previewing.
            marketBulletin.Text = string.IsNullOrEmpty(data.MarketBulletin) ? string.Empty : JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME + data.MarketBulletin;

            // The other seven rows repeat the market row's load step. IsNullOrEmpty also turns a
            // null stored path into empty text, so the box never shows HOME on its own.
            isOrderSuccess.Checked = data.IsOrderSuccess;
            orderSuccess.Text = string.IsNullOrEmpty(data.OrderSuccess) ? string.Empty : JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME + data.OrderSuccess;

            isOrderFail.Checked = data.IsOrderFail;
            orderFail.Text = string.IsNullOrEmpty(data.OrderFail) ? string.Empty : JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME + data.OrderFail;

            isDealBulletin.Checked = data.IsDealBulletin;
            dealBulletin.Text = string.IsNullOrEmpty(data.DealBulletin) ? string.Empty : JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME + data.DealBulletin;

            isCancelBulletin.Checked = data.IsCancelBulletin;
            cancelBulletin.Text = string.IsNullOrEmpty(data.CancelBulletin) ? string.Empty : JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME + data.CancelBulletin;

            isOtherOrderBulletin.Checked = data.IsOtherOrderBulletin;
            otherOrderBulletin.Text = string.IsNullOrEmpty(data.OtherOrderBulletin) ? string.Empty : JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME + data.OtherOrderBulletin;

            isOtherCancelBulletin.Checked = data.IsOtherCancelBulletin;
            otherCancelBulletin.Text = string.IsNullOrEmpty(data.OtherCancelBulletin) ? string.Empty : JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME + data.OtherCancelBulletin;

            isOtherDealBulletin.Checked = data.IsOtherDealBulletin;
            otherDealBulletin.Text = string.IsNullOrEmpty(data.OtherDealBulletin) ? string.Empty : JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME + data.OtherDealBulletin;

            // Must stay after every control assignment above, or loading would trigger saves of
            // half-filled data.
            inited = true;
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
        }

        /// <summary>
        /// Builds the FileOk handler for one row. One dialog is shared by all eight rows, so the
        /// handler removes itself through the dialog's Tag. A later browse from another row then
        /// cannot also write into this row's box.
        /// </summary>
        private static CancelEventHandler Create(Control c, string fileName)
        {
            // The lambda captures c, so the handler writes into the box whose button was clicked.
            // s is the dialog that raised FileOk, and its FileName and SafeFileName are read after
            // the user confirms.
            return (s, e) =>
            {
                (s as OpenFileDialog).FileOk -= (s as OpenFileDialog).Tag as CancelEventHandler;
                // Setting Text raises TextChanged, and OnSoundPathChanged then persists the new
                // path. The box is read-only, so this is the only way a path changes after
                // loading.
                c.Text = SoundData.SaveSoundFile((s as OpenFileDialog).FileName, (s as OpenFileDialog).SafeFileName);
            };
        }

        /// <summary>
        /// Opens the shared dialog in HOME's data/Sounds folder for the given box. The folder is
        /// created first when absent so InitialDirectory points at a real folder.
        /// </summary>
        private void SelectedSound(Control c, string fileName)
        {
            // HOME and "data/Sounds/" are joined with no separator added, so the result names a
            // subfolder of HOME only when HOME ends in one.
            System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME + "data/Sounds/");

            if (!info.Exists) info.Create();

            // FullName turns the joined string into an absolute path for the dialog to open in.
            this.openFileDialog.InitialDirectory = info.FullName;

            // A fresh handler is built on each call, so the box it writes into is fixed when the
            // button is clicked.
            CancelEventHandler handler = Create(c, fileName);

            this.openFileDialog.FileOk += handler;
            // Tag lets the handler find and detach itself when FileOk fires.
            this.openFileDialog.Tag = handler;
            // ShowDialog blocks until the dialog closes. When the user confirms, FileOk runs
            // before it returns, so the box text and the save are done by the next statement.
            this.openFileDialog.ShowDialog(this);
            // Detaches the handler again when the dialog is cancelled and FileOk never fires.
            // Removing an already removed handler does nothing.
            this.openFileDialog.FileOk -= handler;
        }

        /// <summary>
        /// All eight browse buttons follow this pattern, each passing its own box and name string.
        /// </summary>
        private void bMarketBulletin_Click(object sender, EventArgs e)
        {
            // Closes any preview still held in the box's Tag before choosing a new file. The same
            // step appears in every browse and preview handler.
            Sound sound = marketBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            SelectedSound(marketBulletin, "marketBulletin");
        }

        private void pMarketBulletin_Click(object sender, EventArgs e)
        {
            Sound sound = marketBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            // Previews the path in its stored form, without HOME, which is the same form
            // OnSoundPathChanged saves. The Sound is kept in Tag so the next click on this row can
            // close it.
            sound = new Sound(marketBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty), false);
            // Stored before Play, so the next preview or browse on this row can find this Sound
            // and close it.
            marketBulletin.Tag = sound;
            sound.Play();
        }

        /// <summary>
        /// The other seven browse and preview pairs repeat the market row's steps. They differ only
        /// in which box's Tag and Text they use.
        /// </summary>
        private void bOrderSuccess_Click(object sender, EventArgs e)
        {
            Sound sound = orderSuccess.Tag as Sound;
            if (sound != null) sound.Close();
            SelectedSound(orderSuccess, "orderSuccess");
        }

        private void pOrderSuccess_Click(object sender, EventArgs e)
        {
            Sound sound = orderSuccess.Tag as Sound;
            if (sound != null) sound.Close();
            sound = new Sound(orderSuccess.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty), false);
            orderSuccess.Tag = sound;
            sound.Play();
        }

        private void bOrderFail_Click(object sender, EventArgs e)
        {
            Sound sound = orderFail.Tag as Sound;
            if (sound != null) sound.Close();
            SelectedSound(orderFail, "orderFail");
        }

        private void pOrderFail_Click(object sender, EventArgs e)
        {
            Sound sound = orderFail.Tag as Sound;
            if (sound != null) sound.Close();
            sound = new Sound(orderFail.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty), false);
            orderFail.Tag = sound;
            sound.Play();
        }

        private void bDealBulletin_Click(object sender, EventArgs e)
        {
            Sound sound = dealBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            SelectedSound(dealBulletin, "dealBulletin");
        }

        private void pDealBulletin_Click(object sender, EventArgs e)
        {
            Sound sound = dealBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            sound = new Sound(dealBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty), false);
            dealBulletin.Tag = sound;
            sound.Play();
        }

        private void bCancelBulletin_Click(object sender, EventArgs e)
        {
            Sound sound = cancelBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            SelectedSound(cancelBulletin, "cancelBulletin");
        }

        private void pCancelBulletin_Click(object sender, EventArgs e)
        {
            Sound sound = cancelBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            sound = new Sound(cancelBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty), false);
            cancelBulletin.Tag = sound;
            sound.Play();
        }

        private void bOtherOrderBulletin_Click(object sender, EventArgs e)
        {
            Sound sound = otherOrderBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            SelectedSound(otherOrderBulletin, "otherOrderBulletin");
        }

        private void pOtherOrderBulletin_Click(object sender, EventArgs e)
        {
            Sound sound = otherOrderBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            sound = new Sound(otherOrderBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty), false);
            otherOrderBulletin.Tag = sound;
            sound.Play();
        }

        private void bOtherCancelBulletin_Click(object sender, EventArgs e)
        {
            Sound sound = otherCancelBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            SelectedSound(otherCancelBulletin, "otherCancelBulletin");
        }

        private void pOtherCancelBulletin_Click(object sender, EventArgs e)
        {
            Sound sound = otherCancelBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            sound = new Sound(otherCancelBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty), false);
            otherCancelBulletin.Tag = sound;
            sound.Play();
        }

        private void bOtherDealBulletin_Click(object sender, EventArgs e)
        {
            Sound sound = otherDealBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            SelectedSound(otherDealBulletin, "otherDealBulletin");
        }

        private void pOtherDealBulletin_Click(object sender, EventArgs e)
        {
            Sound sound = otherDealBulletin.Tag as Sound;
            if (sound != null) sound.Close();
            sound = new Sound(otherDealBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty), false);
            otherDealBulletin.Tag = sound;
            sound.Play();
        }

        /// <summary>
        /// Shared TextChanged handler for all eight path boxes. Only the field whose box raised the
        /// event is updated.
        /// </summary>
        private void OnSoundPathChanged(object sender, EventArgs e)
        {
            if (!inited) return;

            // Reads the settings afresh on each change, so edits made through other rows are not
            // lost when this one is saved.
            SoundData data = SoundData.Get(this.Datas.UserId);

            // Replace removes every occurrence of HOME in the text, not only a leading one.
            if (sender == this.marketBulletin) data.MarketBulletin = marketBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty);
            // The comparison is by reference, and sender is one box, so exactly one branch runs.
            // For example, a browse on the order-fail row sets orderFail.Text, and only OrderFail
            // changes; the other seven keep the values just read.
            if (sender == this.orderSuccess) data.OrderSuccess = orderSuccess.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty);
            if (sender == this.orderFail) data.OrderFail = orderFail.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty);

            if (sender == this.dealBulletin) data.DealBulletin = dealBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty);
            if (sender == this.cancelBulletin) data.CancelBulletin = cancelBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty);
            if (sender == this.otherOrderBulletin) data.OtherOrderBulletin = otherOrderBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty);

            if (sender == this.otherDealBulletin) data.OtherDealBulletin = otherDealBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty);
            if (sender == this.otherCancelBulletin) data.OtherCancelBulletin = otherCancelBulletin.Text.Replace(JALRITIA.DORVITEC.Trade.Data.UserConfig.HOME, string.Empty);

            // Each single edit ends in InitSound and a Save, so one user action means one write.
            data.InitSound();
            // Writes the whole object back under the same UserId that Get used, so the seven
            // untouched fields are stored again with the values just read.
            SoundData.Save(this.Datas.UserId, data);
        }

        /// <summary>
        /// Shared CheckedChanged handler for all eight check boxes. It follows the same rules as
        /// OnSoundPathChanged.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            // During the first OnActive, each Checked assignment that changes a box's state raises
            // CheckedChanged and returns here without saving.
            if (!inited) return;

            SoundData data = SoundData.Get(this.Datas.UserId);

            // Checked is read when the event fires, so the saved flag is the box's new state. For
            // example, clearing isOrderFail sets IsOrderFail to false, and then InitSound and Save
            // run as below.
            if (sender == this.isMarketBulletin) data.IsMarketBulletin = isMarketBulletin.Checked;
            if (sender == this.isOrderSuccess) data.IsOrderSuccess = isOrderSuccess.Checked;
            if (sender == this.isOrderFail) data.IsOrderFail = isOrderFail.Checked;

            if (sender == this.isDealBulletin) data.IsDealBulletin = isDealBulletin.Checked;
            if (sender == this.isCancelBulletin) data.IsCancelBulletin = isCancelBulletin.Checked;
            if (sender == this.isOtherOrderBulletin) data.IsOtherOrderBulletin = isOtherOrderBulletin.Checked;

            if (sender == this.isOtherDealBulletin) data.IsOtherDealBulletin = isOtherDealBulletin.Checked;
            if (sender == this.isOtherCancelBulletin) data.IsOtherCancelBulletin = isOtherCancelBulletin.Checked;

            data.InitSound();
            SoundData.Save(this.Datas.UserId, data);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// components is disposed only when disposing is true, that is, on an explicit Dispose
        /// rather than from a finalizer. base.Dispose then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places each row's check box at x 2, picture box at 124, text box at 156 and button at
        /// 442, moving down the page row by row. The text boxes anchor left and right and the
        /// buttons anchor right, so widening the page widens only the path boxes. Every text box is
        /// set ReadOnly and wired to OnSoundPathChanged, and every check box is wired to
        /// OnCheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoundSetPage));
            this.isOtherDealBulletin = new System.Windows.Forms.CheckBox();
            this.pOtherDealBulletin = new System.Windows.Forms.PictureBox();
            this.otherDealBulletin = new System.Windows.Forms.TextBox();
            this.isOtherCancelBulletin = new System.Windows.Forms.CheckBox();
            this.pOtherCancelBulletin = new System.Windows.Forms.PictureBox();
            this.otherCancelBulletin = new System.Windows.Forms.TextBox();
            this.isOtherOrderBulletin = new System.Windows.Forms.CheckBox();
            this.pOtherOrderBulletin = new System.Windows.Forms.PictureBox();
            this.otherOrderBulletin = new System.Windows.Forms.TextBox();
            this.isCancelBulletin = new System.Windows.Forms.CheckBox();
            this.pCancelBulletin = new System.Windows.Forms.PictureBox();
            this.cancelBulletin = new System.Windows.Forms.TextBox();
            this.isDealBulletin = new System.Windows.Forms.CheckBox();
            this.pDealBulletin = new System.Windows.Forms.PictureBox();
            this.dealBulletin = new System.Windows.Forms.TextBox();
            this.isMarketBulletin = new System.Windows.Forms.CheckBox();
            this.pMarketBulletin = new System.Windows.Forms.PictureBox();
            this.marketBulletin = new System.Windows.Forms.TextBox();
            this.isOrderFail = new System.Windows.Forms.CheckBox();
            this.isOrderSuccess = new System.Windows.Forms.CheckBox();
            this.orderFail = new System.Windows.Forms.TextBox();
            this.orderSuccess = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.bOtherDealBulletin = new System.Windows.Forms.Button();
            this.bOtherCancelBulletin = new System.Windows.Forms.Button();
            this.bOtherOrderBulletin = new System.Windows.Forms.Button();
            this.bCancelBulletin = new System.Windows.Forms.Button();
            this.bDealBulletin = new System.Windows.Forms.Button();
            this.bMarketBulletin = new System.Windows.Forms.Button();
            this.bOrderFail = new System.Windows.Forms.Button();
            this.bOrderSuccess = new System.Windows.Forms.Button();
            this.pOrderFail = new System.Windows.Forms.PictureBox();
            this.pOrderSuccess = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pOtherDealBulletin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pOtherCancelBulletin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pOtherOrderBulletin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pCancelBulletin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pDealBulletin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pMarketBulletin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pOrderFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pOrderSuccess)).BeginInit();
            this.SuspendLayout();
            // 
            // isOtherDealBulletin
            // 
            this.isOtherDealBulletin.Location = new System.Drawing.Point(2, 196);
            this.isOtherDealBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.isOtherDealBulletin.Name = "isOtherDealBulletin";
            this.isOtherDealBulletin.Size = new System.Drawing.Size(120, 25);
            this.isOtherDealBulletin.TabIndex = 3;
            this.isOtherDealBulletin.Text = "其他交易员成交";
            this.isOtherDealBulletin.UseVisualStyleBackColor = true;
            this.isOtherDealBulletin.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // pOtherDealBulletin
            // 
            this.pOtherDealBulletin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pOtherDealBulletin.ErrorImage = null;
            this.pOtherDealBulletin.Image = ((System.Drawing.Image)(resources.GetObject("pOtherDealBulletin.Image")));
            this.pOtherDealBulletin.InitialImage = null;
            this.pOtherDealBulletin.Location = new System.Drawing.Point(124, 196);
            this.pOtherDealBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.pOtherDealBulletin.Name = "pOtherDealBulletin";
            this.pOtherDealBulletin.Size = new System.Drawing.Size(30, 25);
            this.pOtherDealBulletin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pOtherDealBulletin.TabIndex = 0;
            this.pOtherDealBulletin.TabStop = false;
            this.pOtherDealBulletin.Click += new System.EventHandler(this.pOtherDealBulletin_Click);
            // 
            // otherDealBulletin
            // 
            this.otherDealBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.otherDealBulletin.Location = new System.Drawing.Point(156, 196);
            this.otherDealBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.otherDealBulletin.Name = "otherDealBulletin";
            this.otherDealBulletin.ReadOnly = true;
            this.otherDealBulletin.Size = new System.Drawing.Size(284, 23);
            this.otherDealBulletin.TabIndex = 1;
            this.otherDealBulletin.TextChanged += new System.EventHandler(this.OnSoundPathChanged);
            // 
            // isOtherCancelBulletin
            // 
            this.isOtherCancelBulletin.Location = new System.Drawing.Point(2, 169);
            this.isOtherCancelBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.isOtherCancelBulletin.Name = "isOtherCancelBulletin";
            this.isOtherCancelBulletin.Size = new System.Drawing.Size(120, 25);
            this.isOtherCancelBulletin.TabIndex = 3;
            this.isOtherCancelBulletin.Text = "其他交易员撤销";
            this.isOtherCancelBulletin.UseVisualStyleBackColor = true;
            this.isOtherCancelBulletin.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // pOtherCancelBulletin
            // 
            this.pOtherCancelBulletin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pOtherCancelBulletin.ErrorImage = null;
            this.pOtherCancelBulletin.Image = ((System.Drawing.Image)(resources.GetObject("pOtherCancelBulletin.Image")));
            this.pOtherCancelBulletin.InitialImage = null;
            this.pOtherCancelBulletin.Location = new System.Drawing.Point(124, 169);
            this.pOtherCancelBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.pOtherCancelBulletin.Name = "pOtherCancelBulletin";
            this.pOtherCancelBulletin.Size = new System.Drawing.Size(30, 25);
            this.pOtherCancelBulletin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pOtherCancelBulletin.TabIndex = 0;
            this.pOtherCancelBulletin.TabStop = false;
            this.pOtherCancelBulletin.Click += new System.EventHandler(this.pOtherCancelBulletin_Click);
            // 
            // otherCancelBulletin
            // 
            this.otherCancelBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.otherCancelBulletin.Location = new System.Drawing.Point(156, 169);
            this.otherCancelBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.otherCancelBulletin.Name = "otherCancelBulletin";
            this.otherCancelBulletin.ReadOnly = true;
            this.otherCancelBulletin.Size = new System.Drawing.Size(284, 23);
            this.otherCancelBulletin.TabIndex = 1;
            this.otherCancelBulletin.TextChanged += new System.EventHandler(this.OnSoundPathChanged);
            // 
            // isOtherOrderBulletin
            // 
            this.isOtherOrderBulletin.Location = new System.Drawing.Point(2, 142);
            this.isOtherOrderBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.isOtherOrderBulletin.Name = "isOtherOrderBulletin";
            this.isOtherOrderBulletin.Size = new System.Drawing.Size(120, 25);
            this.isOtherOrderBulletin.TabIndex = 3;
            this.isOtherOrderBulletin.Text = "其他交易员下单";
            this.isOtherOrderBulletin.UseVisualStyleBackColor = true;
            this.isOtherOrderBulletin.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // pOtherOrderBulletin
            // 
            this.pOtherOrderBulletin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pOtherOrderBulletin.ErrorImage = null;
            this.pOtherOrderBulletin.Image = ((System.Drawing.Image)(resources.GetObject("pOtherOrderBulletin.Image")));
            this.pOtherOrderBulletin.InitialImage = null;
            this.pOtherOrderBulletin.Location = new System.Drawing.Point(124, 142);
            this.pOtherOrderBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.pOtherOrderBulletin.Name = "pOtherOrderBulletin";
            this.pOtherOrderBulletin.Size = new System.Drawing.Size(30, 25);
            this.pOtherOrderBulletin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pOtherOrderBulletin.TabIndex = 0;
            this.pOtherOrderBulletin.TabStop = false;
            this.pOtherOrderBulletin.Click += new System.EventHandler(this.pOtherOrderBulletin_Click);
            // 
            // otherOrderBulletin
            // 
            this.otherOrderBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.otherOrderBulletin.Location = new System.Drawing.Point(156, 142);
            this.otherOrderBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.otherOrderBulletin.Name = "otherOrderBulletin";
            this.otherOrderBulletin.ReadOnly = true;
            this.otherOrderBulletin.Size = new System.Drawing.Size(284, 23);
            this.otherOrderBulletin.TabIndex = 1;
            this.otherOrderBulletin.TextChanged += new System.EventHandler(this.OnSoundPathChanged);
            // 
            // isCancelBulletin
            // 
            this.isCancelBulletin.Location = new System.Drawing.Point(2, 114);
            this.isCancelBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.isCancelBulletin.Name = "isCancelBulletin";
            this.isCancelBulletin.Size = new System.Drawing.Size(120, 25);
            this.isCancelBulletin.TabIndex = 3;
            this.isCancelBulletin.Text = "撤销回报";
            this.isCancelBulletin.UseVisualStyleBackColor = true;
            this.isCancelBulletin.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // pCancelBulletin
            // 
            this.pCancelBulletin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pCancelBulletin.ErrorImage = null;
            this.pCancelBulletin.Image = ((System.Drawing.Image)(resources.GetObject("pCancelBulletin.Image")));
            this.pCancelBulletin.InitialImage = null;
            this.pCancelBulletin.Location = new System.Drawing.Point(124, 114);
            this.pCancelBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.pCancelBulletin.Name = "pCancelBulletin";
            this.pCancelBulletin.Size = new System.Drawing.Size(30, 25);
            this.pCancelBulletin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pCancelBulletin.TabIndex = 0;
            this.pCancelBulletin.TabStop = false;
            this.pCancelBulletin.Click += new System.EventHandler(this.pCancelBulletin_Click);
            // 
            // cancelBulletin
            // 
            this.cancelBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBulletin.Location = new System.Drawing.Point(156, 114);
            this.cancelBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.cancelBulletin.Name = "cancelBulletin";
            this.cancelBulletin.ReadOnly = true;
            this.cancelBulletin.Size = new System.Drawing.Size(284, 23);
            this.cancelBulletin.TabIndex = 1;
            this.cancelBulletin.TextChanged += new System.EventHandler(this.OnSoundPathChanged);
            // 
            // isDealBulletin
            // 
            this.isDealBulletin.Location = new System.Drawing.Point(2, 86);
            this.isDealBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.isDealBulletin.Name = "isDealBulletin";
            this.isDealBulletin.Size = new System.Drawing.Size(120, 25);
            this.isDealBulletin.TabIndex = 3;
            this.isDealBulletin.Text = "成交回报";
            this.isDealBulletin.UseVisualStyleBackColor = true;
            this.isDealBulletin.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // pDealBulletin
            // 
            this.pDealBulletin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pDealBulletin.ErrorImage = null;
            this.pDealBulletin.Image = ((System.Drawing.Image)(resources.GetObject("pDealBulletin.Image")));
            this.pDealBulletin.InitialImage = null;
            this.pDealBulletin.Location = new System.Drawing.Point(124, 86);
            this.pDealBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.pDealBulletin.Name = "pDealBulletin";
            this.pDealBulletin.Size = new System.Drawing.Size(30, 25);
            this.pDealBulletin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pDealBulletin.TabIndex = 0;
            this.pDealBulletin.TabStop = false;
            this.pDealBulletin.Click += new System.EventHandler(this.pDealBulletin_Click);
            // 
            // dealBulletin
            // 
            this.dealBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dealBulletin.Location = new System.Drawing.Point(156, 86);
            this.dealBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.dealBulletin.Name = "dealBulletin";
            this.dealBulletin.ReadOnly = true;
            this.dealBulletin.Size = new System.Drawing.Size(284, 23);
            this.dealBulletin.TabIndex = 1;
            this.dealBulletin.TextChanged += new System.EventHandler(this.OnSoundPathChanged);
            // 
            // isMarketBulletin
            // 
            this.isMarketBulletin.Location = new System.Drawing.Point(2, 2);
            this.isMarketBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.isMarketBulletin.Name = "isMarketBulletin";
            this.isMarketBulletin.Size = new System.Drawing.Size(120, 25);
            this.isMarketBulletin.TabIndex = 3;
            this.isMarketBulletin.Text = "市场公告";
            this.isMarketBulletin.UseVisualStyleBackColor = true;
            this.isMarketBulletin.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // pMarketBulletin
            // 
            this.pMarketBulletin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pMarketBulletin.ErrorImage = null;
            this.pMarketBulletin.Image = ((System.Drawing.Image)(resources.GetObject("pMarketBulletin.Image")));
            this.pMarketBulletin.InitialImage = null;
            this.pMarketBulletin.Location = new System.Drawing.Point(124, 2);
            this.pMarketBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.pMarketBulletin.Name = "pMarketBulletin";
            this.pMarketBulletin.Size = new System.Drawing.Size(30, 25);
            this.pMarketBulletin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pMarketBulletin.TabIndex = 0;
            this.pMarketBulletin.TabStop = false;
            this.pMarketBulletin.Click += new System.EventHandler(this.pMarketBulletin_Click);
            // 
            // marketBulletin
            // 
            this.marketBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.marketBulletin.Location = new System.Drawing.Point(156, 2);
            this.marketBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.marketBulletin.Name = "marketBulletin";
            this.marketBulletin.ReadOnly = true;
            this.marketBulletin.Size = new System.Drawing.Size(284, 23);
            this.marketBulletin.TabIndex = 1;
            this.marketBulletin.TextChanged += new System.EventHandler(this.OnSoundPathChanged);
            // 
            // isOrderFail
            // 
            this.isOrderFail.Location = new System.Drawing.Point(2, 58);
            this.isOrderFail.Margin = new System.Windows.Forms.Padding(0);
            this.isOrderFail.Name = "isOrderFail";
            this.isOrderFail.Size = new System.Drawing.Size(120, 25);
            this.isOrderFail.TabIndex = 3;
            this.isOrderFail.Text = "下单失败";
            this.isOrderFail.UseVisualStyleBackColor = true;
            this.isOrderFail.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // isOrderSuccess
            // 
            this.isOrderSuccess.Location = new System.Drawing.Point(2, 30);
            this.isOrderSuccess.Margin = new System.Windows.Forms.Padding(0);
            this.isOrderSuccess.Name = "isOrderSuccess";
            this.isOrderSuccess.Size = new System.Drawing.Size(120, 25);
            this.isOrderSuccess.TabIndex = 3;
            this.isOrderSuccess.Text = "下单成功";
            this.isOrderSuccess.UseVisualStyleBackColor = true;
            this.isOrderSuccess.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // orderFail
            // 
            this.orderFail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orderFail.Location = new System.Drawing.Point(156, 58);
            this.orderFail.Margin = new System.Windows.Forms.Padding(0);
            this.orderFail.Name = "orderFail";
            this.orderFail.ReadOnly = true;
            this.orderFail.Size = new System.Drawing.Size(284, 23);
            this.orderFail.TabIndex = 1;
            this.orderFail.TextChanged += new System.EventHandler(this.OnSoundPathChanged);
            // 
            // orderSuccess
            // 
            this.orderSuccess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orderSuccess.Location = new System.Drawing.Point(156, 30);
            this.orderSuccess.Margin = new System.Windows.Forms.Padding(0);
            this.orderSuccess.Name = "orderSuccess";
            this.orderSuccess.ReadOnly = true;
            this.orderSuccess.Size = new System.Drawing.Size(284, 23);
            this.orderSuccess.TabIndex = 1;
            this.orderSuccess.TextChanged += new System.EventHandler(this.OnSoundPathChanged);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "音频文|*.mp3;*.wma;*.wav";
            // 
            // bOtherDealBulletin
            // 
            this.bOtherDealBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bOtherDealBulletin.Location = new System.Drawing.Point(442, 196);
            this.bOtherDealBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.bOtherDealBulletin.Name = "bOtherDealBulletin";
            this.bOtherDealBulletin.Size = new System.Drawing.Size(54, 25);
            this.bOtherDealBulletin.TabIndex = 2;
            this.bOtherDealBulletin.Text = "...";
            this.bOtherDealBulletin.UseVisualStyleBackColor = true;
            this.bOtherDealBulletin.Click += new System.EventHandler(this.bOtherDealBulletin_Click);
            // 
            // bOtherCancelBulletin
            // 
            this.bOtherCancelBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bOtherCancelBulletin.Location = new System.Drawing.Point(442, 169);
            this.bOtherCancelBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.bOtherCancelBulletin.Name = "bOtherCancelBulletin";
            this.bOtherCancelBulletin.Size = new System.Drawing.Size(54, 25);
            this.bOtherCancelBulletin.TabIndex = 2;
            this.bOtherCancelBulletin.Text = "...";
            this.bOtherCancelBulletin.UseVisualStyleBackColor = true;
            this.bOtherCancelBulletin.Click += new System.EventHandler(this.bOtherCancelBulletin_Click);
            // 
            // bOtherOrderBulletin
            // 
            this.bOtherOrderBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bOtherOrderBulletin.Location = new System.Drawing.Point(442, 142);
            this.bOtherOrderBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.bOtherOrderBulletin.Name = "bOtherOrderBulletin";
            this.bOtherOrderBulletin.Size = new System.Drawing.Size(54, 25);
            this.bOtherOrderBulletin.TabIndex = 2;
            this.bOtherOrderBulletin.Text = "...";
            this.bOtherOrderBulletin.UseVisualStyleBackColor = true;
            this.bOtherOrderBulletin.Click += new System.EventHandler(this.bOtherOrderBulletin_Click);
            // 
            // bCancelBulletin
            // 
            this.bCancelBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancelBulletin.Location = new System.Drawing.Point(442, 114);
            this.bCancelBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.bCancelBulletin.Name = "bCancelBulletin";
            this.bCancelBulletin.Size = new System.Drawing.Size(54, 25);
            this.bCancelBulletin.TabIndex = 2;
            this.bCancelBulletin.Text = "...";
            this.bCancelBulletin.UseVisualStyleBackColor = true;
            this.bCancelBulletin.Click += new System.EventHandler(this.bCancelBulletin_Click);
            // 
            // bDealBulletin
            // 
            this.bDealBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bDealBulletin.Location = new System.Drawing.Point(442, 86);
            this.bDealBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.bDealBulletin.Name = "bDealBulletin";
            this.bDealBulletin.Size = new System.Drawing.Size(54, 25);
            this.bDealBulletin.TabIndex = 2;
            this.bDealBulletin.Text = "...";
            this.bDealBulletin.UseVisualStyleBackColor = true;
            this.bDealBulletin.Click += new System.EventHandler(this.bDealBulletin_Click);
            // 
            // bMarketBulletin
            // 
            this.bMarketBulletin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bMarketBulletin.Location = new System.Drawing.Point(442, 2);
            this.bMarketBulletin.Margin = new System.Windows.Forms.Padding(0);
            this.bMarketBulletin.Name = "bMarketBulletin";
            this.bMarketBulletin.Size = new System.Drawing.Size(54, 25);
            this.bMarketBulletin.TabIndex = 2;
            this.bMarketBulletin.Text = "...";
            this.bMarketBulletin.UseVisualStyleBackColor = true;
            this.bMarketBulletin.Click += new System.EventHandler(this.bMarketBulletin_Click);
            // 
            // bOrderFail
            // 
            this.bOrderFail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bOrderFail.Location = new System.Drawing.Point(442, 58);
            this.bOrderFail.Margin = new System.Windows.Forms.Padding(0);
            this.bOrderFail.Name = "bOrderFail";
            this.bOrderFail.Size = new System.Drawing.Size(54, 25);
            this.bOrderFail.TabIndex = 2;
            this.bOrderFail.Text = "...";
            this.bOrderFail.UseVisualStyleBackColor = true;
            this.bOrderFail.Click += new System.EventHandler(this.bOrderFail_Click);
            // 
            // bOrderSuccess
            // 
            this.bOrderSuccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bOrderSuccess.Location = new System.Drawing.Point(442, 30);
            this.bOrderSuccess.Margin = new System.Windows.Forms.Padding(0);
            this.bOrderSuccess.Name = "bOrderSuccess";
            this.bOrderSuccess.Size = new System.Drawing.Size(54, 25);
            this.bOrderSuccess.TabIndex = 2;
            this.bOrderSuccess.Text = "...";
            this.bOrderSuccess.UseVisualStyleBackColor = true;
            this.bOrderSuccess.Click += new System.EventHandler(this.bOrderSuccess_Click);
            // 
            // pOrderFail
            // 
            this.pOrderFail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pOrderFail.ErrorImage = null;
            this.pOrderFail.Image = ((System.Drawing.Image)(resources.GetObject("pOrderFail.Image")));
            this.pOrderFail.InitialImage = null;
            this.pOrderFail.Location = new System.Drawing.Point(124, 58);
            this.pOrderFail.Margin = new System.Windows.Forms.Padding(0);
            this.pOrderFail.Name = "pOrderFail";
            this.pOrderFail.Size = new System.Drawing.Size(30, 25);
            this.pOrderFail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pOrderFail.TabIndex = 0;
            this.pOrderFail.TabStop = false;
            this.pOrderFail.Click += new System.EventHandler(this.pOrderFail_Click);
            // 
            // pOrderSuccess
            // 
            this.pOrderSuccess.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pOrderSuccess.ErrorImage = null;
            this.pOrderSuccess.Image = ((System.Drawing.Image)(resources.GetObject("pOrderSuccess.Image")));
            this.pOrderSuccess.InitialImage = null;
            this.pOrderSuccess.Location = new System.Drawing.Point(124, 30);
            this.pOrderSuccess.Margin = new System.Windows.Forms.Padding(0);
            this.pOrderSuccess.Name = "pOrderSuccess";
            this.pOrderSuccess.Size = new System.Drawing.Size(30, 25);
            this.pOrderSuccess.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pOrderSuccess.TabIndex = 0;
            this.pOrderSuccess.TabStop = false;
            this.pOrderSuccess.Click += new System.EventHandler(this.pOrderSuccess_Click);
            // 
            // SoundSetPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.isOtherDealBulletin);
            this.Controls.Add(this.pOtherDealBulletin);
            this.Controls.Add(this.marketBulletin);
            this.Controls.Add(this.otherDealBulletin);
            this.Controls.Add(this.isMarketBulletin);
            this.Controls.Add(this.bOtherDealBulletin);
            this.Controls.Add(this.pMarketBulletin);
            this.Controls.Add(this.isOtherCancelBulletin);
            this.Controls.Add(this.bMarketBulletin);
            this.Controls.Add(this.pOtherCancelBulletin);
            this.Controls.Add(this.orderSuccess);
            this.Controls.Add(this.otherCancelBulletin);
            this.Controls.Add(this.bOtherCancelBulletin);
            this.Controls.Add(this.bOrderSuccess);
            this.Controls.Add(this.isOtherOrderBulletin);
            this.Controls.Add(this.pOrderSuccess);
            this.Controls.Add(this.pOtherOrderBulletin);
            this.Controls.Add(this.isOrderSuccess);
            this.Controls.Add(this.otherOrderBulletin);
            this.Controls.Add(this.orderFail);
            this.Controls.Add(this.bOtherOrderBulletin);
            this.Controls.Add(this.bOrderFail);
            this.Controls.Add(this.pOrderFail);
            this.Controls.Add(this.isCancelBulletin);
            this.Controls.Add(this.isOrderFail);
            this.Controls.Add(this.pCancelBulletin);
            this.Controls.Add(this.dealBulletin);
            this.Controls.Add(this.cancelBulletin);
            this.Controls.Add(this.bCancelBulletin);
            this.Controls.Add(this.bDealBulletin);
            this.Controls.Add(this.pDealBulletin);
            this.Controls.Add(this.isDealBulletin);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SoundSetPage";
            this.Size = new System.Drawing.Size(500, 300);
            ((System.ComponentModel.ISupportInitialize)(this.pOtherDealBulletin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pOtherCancelBulletin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pOtherOrderBulletin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pCancelBulletin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pDealBulletin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pMarketBulletin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pOrderFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pOrderSuccess)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
