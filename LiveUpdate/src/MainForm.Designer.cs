namespace JALRITIA.DORVITEC.LiveUpdate
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.progress = new System.Windows.Forms.ProgressBar();
            this.sizeBySize = new System.Windows.Forms.Label();
            this.leftTime = new System.Windows.Forms.Label();
            this.doubleBufferedDataGridView = new DoubleBufferedDataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.Label label1;
            label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.doubleBufferedDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(252, 326);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(108, 17);
            label1.TabIndex = 6;
            label1.Text = "剩余时间：";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // progress
            // 
            this.progress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progress.Location = new System.Drawing.Point(0, 342);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(500, 18);
            this.progress.Step = 1;
            this.progress.TabIndex = 2;
            // 
            // sizeBySize
            // 
            this.sizeBySize.Location = new System.Drawing.Point(2, 326);
            this.sizeBySize.Name = "sizeBySize";
            this.sizeBySize.Size = new System.Drawing.Size(248, 17);
            this.sizeBySize.TabIndex = 6;
            this.sizeBySize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.sizeBySize.UseCompatibleTextRendering = true;
            // 
            // leftTime
            // 
            this.leftTime.Location = new System.Drawing.Point(360, 326);
            this.leftTime.Name = "leftTime";
            this.leftTime.Size = new System.Drawing.Size(139, 17);
            this.leftTime.TabIndex = 6;
            this.leftTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // doubleBufferedDataGridView
            // 
            this.doubleBufferedDataGridView.AllowUserToAddRows = false;
            this.doubleBufferedDataGridView.AllowUserToDeleteRows = false;
            this.doubleBufferedDataGridView.AllowUserToResizeColumns = false;
            this.doubleBufferedDataGridView.AllowUserToResizeRows = false;
            this.doubleBufferedDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.doubleBufferedDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.doubleBufferedDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.doubleBufferedDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.doubleBufferedDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2,
            this.Column3,
            this.Column4});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.doubleBufferedDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.doubleBufferedDataGridView.Location = new System.Drawing.Point(0, 29);
            this.doubleBufferedDataGridView.MultiSelect = false;
            this.doubleBufferedDataGridView.Name = "doubleBufferedDataGridView";
            this.doubleBufferedDataGridView.RowHeadersVisible = false;
            this.doubleBufferedDataGridView.RowTemplate.Height = 23;
            this.doubleBufferedDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.doubleBufferedDataGridView.Size = new System.Drawing.Size(500, 297);
            this.doubleBufferedDataGridView.TabIndex = 5;
            // 
            // Column2
            // 
            this.Column2.FillWeight = 101.4994F;
            this.Column2.HeaderText = "路径";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            this.Column3.FillWeight = 46.69997F;
            this.Column3.HeaderText = "大小";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            this.Column4.FillWeight = 37.75779F;
            this.Column4.HeaderText = "进度";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 360);
            this.CloseableBox = true;
            this.Controls.Add(this.doubleBufferedDataGridView);
            this.Controls.Add(this.progress);
            this.Controls.Add(label1);
            this.Controls.Add(this.leftTime);
            this.Controls.Add(this.sizeBySize);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(292, 33);
            this.Name = "MainForm";
            this.Text = "LiveUpdate";
            this.TopWindowBarSize = new System.Drawing.Size(500, 29);
            this.TopWindowBarVisible = true;
            this.TopWindowBarWidth = 500;
            this.Controls.SetChildIndex(this.sizeBySize, 0);
            this.Controls.SetChildIndex(this.leftTime, 0);
            this.Controls.SetChildIndex(label1, 0);
            this.Controls.SetChildIndex(this.progress, 0);
            this.Controls.SetChildIndex(this.doubleBufferedDataGridView, 0);
            ((System.ComponentModel.ISupportInitialize)(this.doubleBufferedDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progress;
        private DoubleBufferedDataGridView doubleBufferedDataGridView;
        private System.Windows.Forms.Label sizeBySize;
        private System.Windows.Forms.Label leftTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
    }
}
