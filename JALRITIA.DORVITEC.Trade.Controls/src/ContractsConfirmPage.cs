/*
 * Lists a member's contract confirmations fetched over HTTP, filtered by goods and by a sign-date
 * range of at most one year. OnActive refills the goods list, and selecting its first entry runs
 * Query. Query builds the request URL from the filters and fills the list view with one row per
 * result. The date pickers keep their range within a year and query again on change. Clicking the
 * underlined contract cell opens ContractConfirmForm for that row, using the values stored in the
 * row's Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA.DORVITEC.Trade.Http;

namespace JALRITIA.DORVITEC.Trade.Controls {
    public class ContractsConfirmPage : TradeControl {
        private JALRITIA.DORVITEC.Controls.DateTimePicker timeEnd;
        private Label label3;
        private JALRITIA.DORVITEC.Controls.DateTimePicker timeBegin;
        private ComboBox goodsComboBox;
        private ListView listView1;
        public ContractsConfirmPage() {
            InitializeComponent();

            // The begin date is set before its handler is attached, so this first assignment does
            // not query; timeEnd's handler is attached in the designer code.
            timeBegin.Value = DateTime.Now.AddYears(-1);
            timeBegin.ValueChanged += new EventHandler(DateTimePicker_ValueChanged);
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events) {
            base.OnActive(sender, messageSender, datas, events);

            this.goodsComboBox.Items.Clear();
            // The placeholder entry carries a null value, which Query treats as no goods filter.
            this.goodsComboBox.Items.Add(new ComboBoxValue<GoodsInfo>(null, "请选择品种"));
            List<ComboBoxValue<GoodsInfo>> goodsValues = new List<ComboBoxValue<GoodsInfo>>();
            foreach (var goods in Datas.GoodsItems.ToArray()) {
                if (goods.GoodsId == "246") {
                    continue;
                }
                goodsValues.Add(new ComboBoxValue<GoodsInfo>(goods, goods.GoodsName));
            }
            if (goodsValues.Count > 0) {
                this.goodsComboBox.Items.AddRange(goodsValues.ToArray());
            }

            // After Clear nothing is selected, so selecting index 0 raises SelectedIndexChanged
            // and runs the first Query.
            this.goodsComboBox.SelectedIndex = 0;
        }

        protected override void OnInactive(object sender) {
            base.OnInactive(sender);
        }

        private void goodsComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            Query();
        }

        /// <summary>
        /// signTime must hold at least 14 digits as yyyyMMddHHmmss. The first 8 form the contract
        /// number suffix and the Tag date, and the full value is shown as yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private System.Windows.Forms.ListViewItem CreateItem(string goodsName, string memberId, string contractId, string signTime) {
            
            // The sub-item named Contract is the clickable cell the mouse handlers look for; its
            // italic underlined font shows only because UseItemStyleForSubItems is false.
            var item = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                    new System.Windows.Forms.ListViewItem.ListViewSubItem(){Text=goodsName},
                    new System.Windows.Forms.ListViewItem.ListViewSubItem(){Text=contractId},
                    new System.Windows.Forms.ListViewItem.ListViewSubItem(){
                        Name = "Contract",
                        Text="ZLJEC_" + memberId +"_" + contractId+ "_" + signTime.Substring(0, 8),
                        Font = new System.Drawing.Font(this.Font,FontStyle.Italic|FontStyle.Underline)
                    },
                    new System.Windows.Forms.ListViewItem.ListViewSubItem(){
                        Text = signTime.Substring(0, 4) + "-" + signTime.Substring(4, 2) + "-" + signTime.Substring(6, 2)
                            + " " + signTime.Substring(8, 2) + ":" + signTime.Substring(10, 2) + ":" + signTime.Substring(12, 2)}
                },0) {
                // Tag keeps the contract id, goods name and eight-character sign date in the order
                // the ContractConfirmForm constructor takes them.
                Text = goodsName, UseItemStyleForSubItems = false,Tag = new string[]{contractId,goodsName,signTime.Substring(0, 8 )}
            };
            
            return item;
        }

        private void listView1_MouseMove(object sender, MouseEventArgs e) {
            // The cursor becomes a hand only over the Contract cell and reverts to the default
            // anywhere else.
            ListViewItem listItem = this.listView1.GetItemAt(e.X, e.Y);
            if (listItem != null) {
                ListViewItem.ListViewSubItem subItem = listItem.GetSubItemAt(e.X, e.Y);
                if (subItem != null) {
                    if (subItem.Name == "Contract") {
                        this.Cursor = System.Windows.Forms.Cursors.Hand;
                        return;
                    }
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void listView1_MouseLeave(object sender, EventArgs e) {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void listView1_MouseClick(object sender, MouseEventArgs e) {
            ListViewItem listItem = this.listView1.GetItemAt(e.X, e.Y);
            if (listItem != null) {
                ListViewItem.ListViewSubItem subItem = listItem.GetSubItemAt(e.X, e.Y);
                if (subItem != null) {
                    if (subItem.Name == "Contract") {
                        string[] infos = listItem.Tag as string[];
                        // TimeToOkSeconds 0 would hold OK until the page is scrolled to its end.
                        ContractConfirmForm form = new ContractConfirmForm(infos[0], infos[1], infos[2], Datas) { OKText = "阅读并同意", TimeToOkSeconds = 0 };
                        // A non-empty sign date switches the form to read-only, which hides the
                        // buttons and resets the countdown.
                        if (!string.IsNullOrEmpty(infos[2])) form.ShowOnly();
                        form.ShowDialog(this);
                    }
                }
            }
        }

        private void Query() {
            StringBuilder url = new StringBuilder();
            // The token starts the query string, so each optional filter is appended with an
            // ampersand.
            url.Append(AxsContractData.BaseUrl).Append("/member/")
                .Append(Datas.MemberInfo.MemberId)
                .Append("/contract-confirm?token=").Append(SecurityUtil.BuildToken(Datas.Ticket, Datas.OperatorId.ToString(), Datas.ServerTime));

            
            var parms = new List<string>();
            var goods = this.goodsComboBox.SelectedItem as ComboBoxValue<GoodsInfo>;
            // The placeholder's null value skips the goods filter, and empty date pickers skip
            // their bounds.
            if (goods.Value != null) parms.Add("goodsId=" + goods.Value.GoodsId);
            if (this.timeBegin.Value.HasValue) parms.Add("startDate=" + this.timeBegin.Value.Value.ToString("yyyyMMdd"));
            if (this.timeEnd.Value.HasValue) parms.Add("endDate=" + this.timeEnd.Value.Value.ToString("yyyyMMdd"));
            if (parms.Count > 0) {
                url.Append("&").Append(string.Join("&", parms.ToArray()));
            }
            
            // The list is cleared before the request, so a failed response leaves it empty.
            this.listView1.Items.Clear();
            var pg = HttpClientUtils.GetForObject<RestResponse<PageResult<ContractConfirmInfo>>>(url.ToString());
            if (pg.success) {
                foreach (ContractConfirmInfo ri in pg.data.result) {
                    this.listView1.Items.Add(CreateItem(ri.goodsName, ri.memberId, ri.contractId, ri.signDate));
                }
            }
        }

        /// <summary>
        /// Row shape of the response's result list; only goodsName, memberId, contractId and
        /// signDate are read.
        /// </summary>
        private class ContractConfirmInfo {
            public string memberId { get; set; }
            public string contractId { get; set; }
            public string goodsId { get; set; }
            public string contractName { get; set; }
            public string goodsName { get; set; }
            public string signDate { get; set; }
        }

        private void DateTimePicker_ValueChanged(object sender, EventArgs e) {
            // Keeps the begin-to-end span within one year, with an empty end meaning now. Suppose
            // end is empty and begin is moved to eighteen months ago: begin plus a year is six
            // months ago, earlier than now, so end is set to six months ago. Re-entering for end
            // then finds no gap over a year and runs Query.
            if (sender == timeBegin) {
                DateTime t1 = this.timeEnd.Value.HasValue ? this.timeEnd.Value.Value : DateTime.Now;
                if (this.timeBegin.Value.HasValue) {
                    if (timeBegin.Value.Value.AddYears(1) < t1) {
                        // Returns without querying; the query then comes from this handler running
                        // again for the changed timeEnd.
                        this.timeEnd.Value = timeBegin.Value.Value.AddYears(1);
                        return;
                    }
                } else {
                    // A cleared begin date is refilled one year before the end instead of querying
                    // without a lower bound.
                    this.timeBegin.Value = t1.AddYears(-1);
                    return;
                }
            } else if (sender == timeEnd) {
                DateTime t2 = this.timeEnd.Value.HasValue ? this.timeEnd.Value.Value : DateTime.Now;
                // This branch reads timeBegin's value directly; the begin branch refills it
                // whenever it is cleared.
                if (timeBegin.Value.Value.AddYears(1) < t2) {
                    this.timeBegin.Value = t2.AddYears(-1);
                    return;
                }
            }
            Query();
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.timeEnd = new DORVITEC.Controls.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.timeBegin = new DORVITEC.Controls.DateTimePicker();
            this.goodsComboBox = new System.Windows.Forms.ComboBox();
            this.listView1 = new System.Windows.Forms.ListView();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader4 = new System.Windows.Forms.ColumnHeader();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(this.timeEnd);
            panel1.Controls.Add(this.label3);
            panel1.Controls.Add(this.timeBegin);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.goodsComboBox);
            panel1.Controls.Add(label1);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(479, 26);
            panel1.TabIndex = 0;
            // 
            // timeEnd
            // 
            this.timeEnd.CustomFormat = "yyyy-MM-dd";
            this.timeEnd.Dock = System.Windows.Forms.DockStyle.Left;
            this.timeEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeEnd.Location = new System.Drawing.Point(357, 0);
            this.timeEnd.Name = "timeEnd";
            this.timeEnd.NullText = " 结束日期";
            this.timeEnd.Size = new System.Drawing.Size(121, 23);
            this.timeEnd.TabIndex = 3;
            this.timeEnd.Value = new System.Nullable<System.DateTime>();
            this.timeEnd.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Left;
            this.label3.Location = new System.Drawing.Point(344, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(13, 26);
            this.label3.TabIndex = 5;
            this.label3.Text = "-";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timeBegin
            // 
            this.timeBegin.CustomFormat = "yyyy-MM-dd";
            this.timeBegin.Dock = System.Windows.Forms.DockStyle.Left;
            this.timeBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeBegin.Location = new System.Drawing.Point(223, 0);
            this.timeBegin.Name = "timeBegin";
            this.timeBegin.NullText = " 开始日期";
            this.timeBegin.Size = new System.Drawing.Size(121, 23);
            this.timeBegin.TabIndex = 1;
            this.timeBegin.Value = new System.Nullable<System.DateTime>();
            // 
            // label2
            // 
            label2.Dock = System.Windows.Forms.DockStyle.Left;
            label2.Location = new System.Drawing.Point(159, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(64, 26);
            label2.TabIndex = 4;
            label2.Text = "签约日期";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // goodsComboBox
            // 
            this.goodsComboBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.goodsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.goodsComboBox.FormattingEnabled = true;
            this.goodsComboBox.Location = new System.Drawing.Point(38, 0);
            this.goodsComboBox.Name = "goodsComboBox";
            this.goodsComboBox.Size = new System.Drawing.Size(121, 25);
            this.goodsComboBox.TabIndex = 1;
            this.goodsComboBox.SelectedIndexChanged += new System.EventHandler(this.goodsComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.Dock = System.Windows.Forms.DockStyle.Left;
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(38, 26);
            label1.TabIndex = 0;
            label1.Text = "品种";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "品种";
            columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            columnHeader2.Text = "购销计划";
            columnHeader2.Width = 90;
            // 
            // columnHeader3
            // 
            columnHeader3.Text = "购销合同";
            columnHeader3.Width = 250;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "签署时间";
            columnHeader4.Width = 140;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader2,
            columnHeader3,
            columnHeader4});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 26);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(479, 343);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick);
            this.listView1.MouseLeave += new System.EventHandler(this.listView1_MouseLeave);
            this.listView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseMove);
            // 
            // ContractsConfirmPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView1);
            this.Controls.Add(panel1);
            this.Name = "ContractsConfirmPage";
            this.Size = new System.Drawing.Size(479, 369);
            panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }
}
