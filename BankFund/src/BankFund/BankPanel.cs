/*
 * Builds a two-tab panel for a bank: a transfer form and a searchable log of past transfers.
 * Requests go out through the hosting fund window, and replies come back to the same panel. Send
 * records each request's sequence. MessageReceived runs on the receiving thread: it drops replies
 * it did not register, parses the body and hands the message to the UI thread. There OnMessage
 * first offers the message to the subclass's OnBankReply, then handles transfer, query and cancel
 * replies itself. The message subscription is made in OnLoad, so a panel only hears replies once
 * it is loaded inside a FundMangement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA;
using JALRITIA.Net;
using static BankData.Data;
using Message = JALRITIA.Net.Message;

namespace BankFund
{
    /// <summary>
    /// What the bank panels other than ABC share: a transfer tab (currency, amount, remark; deposit and/or
    /// withdrawal through the bank's own builders) and the transfer query tab (110, cancel 111 by double-click), as
    /// ABC has them. A bank adds its own tabs and rows and handles its own replies in OnBankReply.
    /// </summary>
    internal abstract class BankPanel : BaseControl
    {
        protected readonly TabControl tabControl = new TabControl { Dock = DockStyle.Fill, Name = "tabControl" };
        protected readonly TableLayoutPanel fundTable = NewTable();
        protected readonly ComboBox cbbCurrency = new ComboBox { Name = "cbbCurrency", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        protected readonly TextBox txtAmount = new TextBox { Name = "txtAmount", Dock = DockStyle.Fill };
        protected readonly TextBox txtRemark = new TextBox { Name = "txtRemark", Dock = DockStyle.Fill };
        protected readonly Label lblResult = new Label { Name = "lblResult", AutoSize = true, ForeColor = Color.Blue };
        private readonly Label lblFundoutTime = new Label { Name = "lblFundoutTime", AutoSize = true };
        private readonly ComboBox cbbType = new ComboBox { Name = "cbbType", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbbState = new ComboBox { Name = "cbbState", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DateTimePicker dtStart = new DateTimePicker { Name = "dtStart", Format = DateTimePickerFormat.Short, Width = 110 };
        private readonly DateTimePicker dtEnd = new DateTimePicker { Name = "dtEnd", Format = DateTimePickerFormat.Short, Width = 110 };
        private readonly DataGridView dgvLog = new DataGridView { Name = "dgvLog", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        /// <summary>Sequence of each transfer sent, with its direction, currency and amount, until its reply.</summary>
        private readonly Dictionary<long, Tuple<bool, string, long>> transfers = new Dictionary<long, Tuple<bool, string, long>>();

        /// <summary>
        /// fundIn and fundOut only decide which transfer buttons appear; both tabs are always
        /// built, and subclasses add their own tabs after these two.
        /// </summary>
        protected BankPanel(bool fundIn, bool fundOut)
        {
            Size = new Size(500, 300);
            Controls.Add(tabControl);
            // The table has two columns and fills its cells in order, so each AddRow pair becomes
            // one label/control row; rows a subclass adds (such as CITIC's withdrawal password)
            // land below the result row.
            AddRow(fundTable, "币种:", cbbCurrency);
            AddRow(fundTable, "金额:", txtAmount);
            AddRow(fundTable, "备注:", txtRemark);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            if (fundIn)
                buttons.Controls.Add(NewButton("入金", "btnFundIn", (s, e) => Transfer(true)));
            if (fundOut)
                buttons.Controls.Add(NewButton("出金", "btnFundOut", (s, e) => Transfer(false)));
            // The fund-out time label takes the left cell of the button row instead of a caption.
            AddRow(fundTable, lblFundoutTime, buttons);
            AddRow(fundTable, "操作结果:", lblResult);
            AddTab("出金/入金", fundTable);

            FlowLayoutPanel filters = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            filters.Controls.AddRange(new Control[] { new Label { Text = "类型:", AutoSize = true }, cbbType, new Label { Text = "状态:", AutoSize = true }, cbbState,
                dtStart, dtEnd, NewButton("查询", "btnQuery", (s, e) => Query()) });
            // Column names are col0 to col6, taken from the count before each add. Column 0 holds
            // the record ID: it is hidden, yet the double-click cancel reads it and Fill sorts on
            // it.
            foreach (string header in new[] { "ID", "转账时间", "币种", "金额", "出/入金", "状态", "备注" })
                dgvLog.Columns.Add("col" + dgvLog.Columns.Count, header);
            dgvLog.Columns[0].Visible = false;
            dgvLog.MouseDoubleClick += dgvLog_MouseDoubleClick;
            // AddTab returns the page so the filter bar can sit docked at the top beside the grid.
            TabPage query = AddTab("出入金查询", dgvLog);
            query.Controls.Add(filters);
            UtilClass.BindDataSource(UtilClass.FundType, cbbType);
            // The blank first item stands for "any type"; Query sends a null type whenever index 0
            // is selected.
            cbbType.Items.Insert(0, new UtilClass.ComboxData { DataName = string.Empty, DataValue = string.Empty });
            // The state list follows the type. Choosing the blank type empties the list, so no
            // state filter is sent. Otherwise non-clearing members get one shared list, while
            // clearing members get the deposit states for type "1" and the withdrawal states for
            // any other type.
            cbbType.SelectedIndexChanged += (s, e) =>
            {
                cbbState.Items.Clear();
                UtilClass.ComboxData type = cbbType.SelectedItem as UtilClass.ComboxData;
                if (type == null || string.IsNullOrEmpty(type.DataValue))
                    return;
                UtilClass.BindDataSource(!FundMangement.IsClearingMember ? UtilClass.NSFundInOutState : type.DataValue == "1" ? UtilClass.SFundInState : UtilClass.SFundOutState, cbbState);
                cbbState.Items.Insert(0, new UtilClass.ComboxData { DataName = string.Empty, DataValue = string.Empty });
            };
        }

        /// <summary>
        /// The left column is a fixed 100 pixels for captions and the right column takes the
        /// remaining width; AutoScroll lets rows beyond the panel height scroll.
        /// </summary>
        protected static TableLayoutPanel NewTable()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10), AutoScroll = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            return table;
        }

        protected static Button NewButton(string text, string name, EventHandler click)
        {
            Button button = new Button { Text = text, Name = name, AutoSize = true };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// The caption is right-aligned so it sits next to its control.
        /// </summary>
        protected static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            AddRow(table, new Label { Text = label, TextAlign = ContentAlignment.MiddleRight, Dock = DockStyle.Fill }, control);
        }

        protected static void AddRow(TableLayoutPanel table, Control left, Control right)
        {
            table.Controls.Add(left);
            table.Controls.Add(right);
        }

        protected TabPage AddTab(string text, Control content)
        {
            TabPage page = new TabPage(text);
            page.Controls.Add(content);
            tabControl.TabPages.Add(page);
            return page;
        }

        /// <summary>
        /// This is null until the panel is placed directly inside a FundMangement; Send then
        /// returns 0 without sending anything.
        /// </summary>
        protected FundMangement Manager
        {
            get { return Parent as FundMangement; }
        }

        /// <summary>Sends through the fund window and registers the sequence for the reply; 0 when not hosted.</summary>
        protected long Send(Message message)
        {
            FundMangement parent = Manager;
            if (parent == null || message == null)
                return 0;
            long sequence = parent.Send(message);
            AddSequence(sequence);
            return sequence;
        }

        /// <summary>The bank's deposit request, or null when the bank has none.</summary>
        protected virtual Message FundIn(long amount, string curId, string remark)
        {
            return null;
        }

        /// <summary>The bank's withdrawal request, or null when the bank has none.</summary>
        protected virtual Message FundOut(long amount, string curId, string remark)
        {
            return null;
        }

        /// <summary>A reply or push of the bank's own; true when handled. Runs on the UI thread.</summary>
        protected virtual bool OnBankReply(Message message, bool isReply)
        {
            return false;
        }

        /// <summary>
        /// The currency list is filled here, not in the constructor, and the first currency is
        /// preselected. Subscribing to MessageReceived here means replies flow only once the panel
        /// is hosted and loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            cbbCurrency.Items.AddRange(FundMangement.curremcy.ToArray());
            if (cbbCurrency.Items.Count > 0)
                cbbCurrency.SelectedIndex = 0;
            dtStart.Value = DateTime.Today;
            lblFundoutTime.Text = FundoutTimeText();
            if (Manager != null)
                Manager.MessageReceived += MessageReceived;
        }

        /// <summary>
        /// This arrives on the receiving thread, so the label update is marshalled. Before the
        /// handle exists, only FundoutTime is stored, and OnLoad shows it later.
        /// </summary>
        public override void OnFundoutTimeChanged(string time)
        {
            base.OnFundoutTimeChanged(time);
            if (IsHandleCreated)
                BeginInvoke(new Action(() => lblFundoutTime.Text = FundoutTimeText()));
        }

        private string FundoutTimeText()
        {
            return string.IsNullOrEmpty(FundoutTime) ? string.Empty : "出金时间: " + FundoutTime;
        }

        private void MessageReceived(object sender, DataEventArgs<string, Message> e)
        {
            Message message = e.Data2;
            // Replies are taken by their sequence; pushes (no 749) go to the bank's own handler.
            bool isReply = !Packet.IsRequest(message);
            // A reply whose sequence was not registered here belongs to another panel or dialog,
            // so it is ignored without being parsed.
            if (isReply && !RemoveSequence(message.Header.GetLong("34")))
                return;
            // The body is parsed on the receiving thread, before the message is handed to the UI
            // thread.
            message.ParseBody();
            BeginInvoke(new Action(() => OnMessage(message, isReply)));
        }

        private void OnMessage(Message message, bool isReply)
        {
            // The subclass sees every message first. A push it does not take is dropped, because
            // only replies continue past this point.
            if (OnBankReply(message, isReply) || !isReply)
                return;
            bool success = message.Header.GetLong("749") == 0;
            long sequence = message.Header.GetLong("34");
            Tuple<bool, string, long> transfer;
            // Transfer replies are recognised by the sequence stored in Transfer, whatever their
            // message type, and the entry is removed so it is handled once.
            if (transfers.TryGetValue(sequence, out transfer))
            {
                transfers.Remove(sequence);
                // A deposit was handed on when it was sent (as ABC does); a withdrawal only once accepted.
                if (success && !transfer.Item1)
                    Manager?.FundInOut(transfer.Item2, false, transfer.Item3);
                ShowResult(message, transfer.Item1 ? "入金" : "出金");
                // After a successful transfer, the query tab is refreshed with today's records in
                // the same direction.
                if (success)
                    QueryToday(transfer.Item1);
                return;
            }
            // Any other reply is dispatched on header 35. A successful query refills the grid. A
            // cancel result is shown, and on success the query is re-run with the current filters
            // so the cancelled row's state updates.
            switch (message.Header.GetString("35"))
            {
                case PublicData.PUBLIC_FUND_QUERY_MESSAGETYPE:
                    if (success)
                        Fill(message);
                    else
                        ShowResult(message, "查询");
                    break;
                case PublicData.PUBLIC_FUND_CANCLE_MESSAGETYPE:
                    ShowResult(message, "撤销");
                    if (success)
                        Query();
                    break;
            }
        }

        /// <summary>Shows the outcome of a reply: 750, or else the first row's text, on failure.</summary>
        protected void ShowResult(Message message, string what)
        {
            // Header 749 equal to 0 is success here, the same test used in OnMessage and in the
            // subclasses.
            if (message.Header.GetLong("749") == 0)
                lblResult.Text = what + "成功";
            else
                lblResult.Text = what + "失败:" + (message.Header.GetString("750") ?? (message.IsEmpty ? string.Empty : message[0].GetString("2")));
        }

        /// <summary>
        /// The amount is converted to its stored form by AccountDisplayToStorage, and any exception
        /// there is reported as a format error. Zero, a negative amount or no selected currency is
        /// rejected. A null from the bank builder (no such direction, or CITIC's missing password)
        /// stops the transfer without a message.
        /// </summary>
        private void Transfer(bool isIn)
        {
            UtilClass.ComboxData currency = cbbCurrency.SelectedItem as UtilClass.ComboxData;
            long amount;
            try
            {
                amount = UtilClass.MoneyTransfer.AccountDisplayToStorage(txtAmount.Text);
            }
            catch
            {
                MessageBox.Show("金额输入格式错误!");
                return;
            }
            if (amount <= 0 || currency == null)
            {
                MessageBox.Show("必填项不能为空!");
                return;
            }
            Message message = isIn ? FundIn(amount, currency.DataValue, txtRemark.Text) : FundOut(amount, currency.DataValue, txtRemark.Text);
            if (message == null)
                return;
            lblResult.Text = string.Empty;
            long sequence = Send(message);
            // The entry is keyed by the sequence Send returns, so OnMessage can recover the
            // direction, currency and amount from the reply.
            transfers[sequence] = Tuple.Create(isIn, currency.DataValue, amount);
            // Deposits are passed to the fund window right away; withdrawals only once a success
            // reply arrives (see OnMessage).
            if (isIn)
                Manager?.FundInOut(currency.DataValue, true, amount);
        }

        /// <summary>Shows today's deposits or withdrawals in the query tab.</summary>
        private void QueryToday(bool isIn)
        {
            tabControl.SelectedIndex = tabControl.TabPages.Count - 1;
            // FundType[0] is used for deposits and FundType[1] for withdrawals, matching NSFund's
            // builders. Changing the type rebuilds the state list with nothing selected, so no
            // state filter is sent.
            cbbType.SelectedItem = UtilClass.FundType[isIn ? 0 : 1];
            dtStart.Value = DateTime.Today;
            Query();
        }

        private void Query()
        {
            // An end date before the start date is moved up to the start date, so the range is
            // never inverted.
            if (dtEnd.Value.Date < dtStart.Value.Date)
                dtEnd.Value = dtStart.Value;
            string type = cbbType.SelectedIndex > 0 ? ((UtilClass.ComboxData)cbbType.SelectedItem).DataValue : null;
            string state = cbbState.SelectedIndex > 0 ? ((UtilClass.ComboxData)cbbState.SelectedItem).DataValue : null;
            // The end bound is the last millisecond of the end day, so the whole day is included.
            // For example, start and end both today give today 00:00:00.000 to 23:59:59.999.
            Send(PublicData.QueryFundState(FundMangement.MarketId, type, state, dtStart.Value.Date, dtEnd.Value.Date.AddDays(1).AddMilliseconds(-1), FundMangement.OperatorId));
        }

        /// <summary>
        /// The grid is rebuilt from scratch for each query reply. Currency, type and state codes
        /// are shown by name; a state with no name falls back to its raw code. The sort key is the
        /// hidden ID column, highest first.
        /// </summary>
        private void Fill(Message message)
        {
            dgvLog.Rows.Clear();
            foreach (DataRow row in message)
            {
                string type = row.GetString(PublicData.Response.TYPE), state = row.GetString(PublicData.Response.STATE);
                // The state names are chosen per row by the same rule as the state filter in the
                // constructor.
                List<UtilClass.ComboxData> states = !FundMangement.IsClearingMember ? UtilClass.NSFundInOutState : type == "1" ? UtilClass.SFundInState : UtilClass.SFundOutState;
                dgvLog.Rows.Add(row.GetLong(PublicData.Response.ID), row.GetDate(PublicData.Response.TRANSFER_TIME).ToString(),
                    NameOf(FundMangement.curremcy, row.GetString(PublicData.Response.CURRENCY)),
                    UtilClass.MoneyTransfer.StorageToAccountDisplay(row.GetLong(PublicData.Response.FUND)),
                    NameOf(UtilClass.FundType, type), NameOf(states, state) ?? state, row.GetString(PublicData.Response.REMARK));
            }
            dgvLog.Sort(dgvLog.Columns[0], ListSortDirection.Descending);
        }

        /// <summary>
        /// Returns null when no entry has the value, so callers can fall back or show a blank.
        /// </summary>
        private static string NameOf(List<UtilClass.ComboxData> list, string value)
        {
            UtilClass.ComboxData data = list.Find(d => d.DataValue == value);
            return data == null ? null : data.DataName;
        }

        private void dgvLog_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo info = dgvLog.HitTest(e.X, e.Y);
            // Only a double-click on a data cell counts; headers and empty space are ignored.
            if (info.Type != DataGridViewHitTestType.Cell)
                return;
            if (MessageBox.Show("是否撤销该操作?", "提示", MessageBoxButtons.YesNo) == DialogResult.No)
                return;
            // The cancel request carries the one hidden ID of the clicked row, and its reply
            // reaches the cancel case in OnMessage.
            Send(PublicData.CancleFund(FundMangement.MarketId, new List<long> { Convert.ToInt64(dgvLog.Rows[info.RowIndex].Cells[0].Value) }, FundMangement.OperatorId));
        }
    }
}
