/*
 * Lets a member read and change how its reserve and financing are allotted. The constructor builds
 * a five-row layout. OnActive takes the Datas from messageSender, subscribes six response events
 * and sends both queries. OnInactive removes the same six handlers. Replies arrive as events and
 * are applied on the UI thread through BeginInvoke. Each of the four changes answers with a code,
 * and a success sends both queries again. Rates are kept as longs in hundredths of a percent, so
 * 12.34% is 1234. Plan() reads the edited rates back from the list items' tags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;
using MessageBox = JALRITIA.DORVITEC.Controls.MessageBox;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 资金分配, opened in its own window from the funds page. The upper half shows the member's
    /// reserve in the local exchange's currency per adjustment type (AdjustAllotQuery_126) and
    /// edits the plan: one total rate or a rate per type. 调整 applies it (AdjustAllot_127, kept as
    /// the saved plan when 保存方案 is ticked), 保存 only saves it (AllotPlanSave_128), 删除 drops
    /// the saved plan (AllotPlanDelete_129). The lower half shows the financing allotment per
    /// financing type (FinancingAllotQuery_161) and sets the rate of the selected one
    /// (FinancingAllot_162). Rates are in ten-thousandths and shown as percents.
    /// </summary>
    public class AdjustAllotPage : TradeControl
    {
        /// <summary>
        /// Shows the reserve totals, or a status text when there is no reserve entry.
        /// </summary>
        private Label total;
        /// <summary>
        /// In details, each item's Tag is its AdjustType and SubItems[3].Tag is its rate as a long.
        /// In financings, each item's Tag is the whole FinancingAllotInfo.
        /// </summary>
        private ListView details, financings;
        /// <summary>
        /// isTotal picks one total rate over the per-type rates. isRemember travels in the plan and
        /// with 调整.
        /// </summary>
        private CheckBox isTotal, isRemember;
        private NumericUpDown rateTotal, rate, financingRate;
        /// <summary>
        /// Set in OnActive. Every button and handler reads it, so they must not run before
        /// activation.
        /// </summary>
        private Datas datas;

        public AdjustAllotPage()
        {
            total = new Label { Name = "total", AutoSize = true, BackColor = Color.Transparent, Margin = new Padding(3, 6, 3, 3) };
            details = List("details", "调整类型", "调整量", "剩余量", "比例(%)");
            // Loads the selected row's rate into the box: a tag of 1234 gives 12.34. This raises
            // rate.ValueChanged, which writes the same 1234 back.
            details.SelectedIndexChanged += (s, e) => { if (details.SelectedItems.Count > 0) rate.Value = (decimal)((long)details.SelectedItems[0].SubItems[3].Tag / 100.0); };
            isTotal = new CheckBox { Name = "isTotal", Text = "按总量调整", AutoSize = true, BackColor = Color.Transparent };
            rateTotal = Rate("rateTotal");
            rate = Rate("rate");
            // Editing the box rewrites the selected row: 12.34 becomes Tag 1234 and Text "12.34".
            // With no row selected the value stays only in the box.
            rate.ValueChanged += (s, e) =>
            {
                if (details.SelectedItems.Count == 0) return;
                ListViewItem.ListViewSubItem cell = details.SelectedItems[0].SubItems[3];
                cell.Tag = (long)(rate.Value * 100);
                cell.Text = rate.Value.ToString("0.00");
            };
            isRemember = new CheckBox { Name = "isRemember", Text = "保存方案", AutoSize = true, BackColor = Color.Transparent };
            financings = List("financings", "融资类型", "比例(%)", "可分配金额", "已分配金额");
            // Rate is converted to decimal before dividing, so 1234 shows as 12.34 without losing
            // the cents.
            financings.SelectedIndexChanged += (s, e) => { if (financings.SelectedItems.Count > 0) financingRate.Value = (decimal)((FinancingAllotInfo)financings.SelectedItems[0].Tag).Rate / 100; };
            // The handler above reads this field only when it runs, so creating the box after it
            // works.
            financingRate = Rate("financingRate");

            // One column with five rows, filled in Add order: totals, details (60%), plan
            // controls, financings (40%) and financing controls.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, BackColor = Color.Transparent };
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 60));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 40));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.Controls.Add(total);
            table.Controls.Add(details);
            // 调整 and 保存 both send Plan(); 调整 also passes isRemember. 删除 identifies the plan by
            // member, local currency and exchange only.
            table.Controls.Add(Flow(isTotal, rateTotal, new Label { Text = "所选类型比例(%)", AutoSize = true, Margin = new Padding(3, 6, 3, 3) }, rate, isRemember,
                Button("adjustButton", "调整", (s, e) => datas.AdjustAllot(Plan(), isRemember.Checked, datas.LocalExchange.ExchangeId, datas.OperatorId.ToString())),
                Button("saveButton", "保存", (s, e) => datas.AllotPlanSave(Plan(), datas.LocalExchange.ExchangeId, datas.OperatorId.ToString())),
                Button("deleteButton", "删除", (s, e) => datas.AllotPlanDelete(datas.MemberInfo.MemberId, datas.LocalExchange.CurId, datas.LocalExchange.ExchangeId, datas.OperatorId.ToString()))));
            table.Controls.Add(financings);
            table.Controls.Add(Flow(new Label { Text = "融资分配比例(%)", AutoSize = true, Margin = new Padding(3, 6, 3, 3) }, financingRate,
                Button("financingButton", "融资分配", financingButton_Click)));
            Controls.Add(table);
            Name = "AdjustAllotPage";
            Size = new Size(600, 400);
        }

        private static ListView List(string name, params string[] columns)
        {
            // MultiSelect off keeps SelectedItems[0] the only selection. HideSelection off keeps
            // the row marked while the rate box has focus.
            ListView list = new ListView { Name = name, Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            foreach (string c in columns) list.Columns.Add(c, 120);
            return list;
        }

        private static NumericUpDown Rate(string name)
        {
            // The range is 0 to 100 percent with two decimals, so the stored longs run from 0 to
            // 10000.
            return new NumericUpDown { Name = name, DecimalPlaces = 2, Maximum = 100, Width = 70 };
        }

        private static Button Button(string name, string text, EventHandler click)
        {
            Button button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        private static FlowLayoutPanel Flow(params Control[] controls)
        {
            FlowLayoutPanel flow = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, BackColor = Color.Transparent, WrapContents = true };
            flow.Controls.AddRange(controls);
            return flow;
        }

        /// <summary>
        /// The settings pages' background, for the window the funds page opens.
        /// </summary>
        public void SetBackgroundImage()
        {
            BackgroundImage = UserConfig.ImagesReader[PRINETOR.ImageNames.MainPageBackgroundImage2].GetImage();
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            // Handlers stay attached until OnInactive, which removes these same six.
            this.datas = messageSender as Datas;
            this.datas.EventAdjustAllotQueryResponse += Datas_EventAdjustAllotQueryResponse;
            this.datas.EventFinancingAllotQueryResponse += Datas_EventFinancingAllotQueryResponse;
            this.datas.EventAdjustAllotResponse += Datas_EventResponse;
            this.datas.EventAllotPlanSaveResponse += Datas_EventResponse;
            this.datas.EventAllotPlanDeleteResponse += Datas_EventResponse;
            this.datas.EventFinancingAllotResponse += Datas_EventResponse;
            // Sent after subscribing, so both replies find their handlers.
            Query();
        }

        protected override void OnInactive(object sender)
        {
            base.OnInactive(sender);
            datas.EventAdjustAllotQueryResponse -= Datas_EventAdjustAllotQueryResponse;
            datas.EventFinancingAllotQueryResponse -= Datas_EventFinancingAllotQueryResponse;
            datas.EventAdjustAllotResponse -= Datas_EventResponse;
            datas.EventAllotPlanSaveResponse -= Datas_EventResponse;
            datas.EventAllotPlanDeleteResponse -= Datas_EventResponse;
            datas.EventFinancingAllotResponse -= Datas_EventResponse;
        }

        private void Query()
        {
            string memberId = datas.MemberInfo.MemberId, exchangeId = datas.LocalExchange.ExchangeId, @operator = datas.OperatorId.ToString();
            // The two queries answer on separate events and each fills its own list, so their
            // order does not matter.
            datas.AdjustAllotQuery(exchangeId, memberId, datas.LocalExchange.CurId, @operator);
            datas.FinancingAllotQuery(exchangeId, memberId, @operator);
        }

        private AdjustAllotPlanInfo Plan()
        {
            // Built from what is on screen now. A total of 12.34 gives RateTotal 1234, and
            // PlanDetail has one entry per details row, in list order.
            return new AdjustAllotPlanInfo
            {
                MemberId = datas.MemberInfo.MemberId,
                CurId = datas.LocalExchange.CurId,
                IsTotal = isTotal.Checked,
                RateTotal = (long)(rateTotal.Value * 100),
                PlanDetail = details.Items.Cast<ListViewItem>().Select(i => new AdjustAllotPlanDetail { Type = (AdjustType)i.Tag, Rate = (long)i.SubItems[3].Tag }).ToList(),
                IsRemember = isRemember.Checked
            };
        }

        private void financingButton_Click(object sender, EventArgs e)
        {
            // A financing type must be chosen, because the rate is sent for that type only.
            if (financings.SelectedItems.Count == 0)
            {
                MessageBox.Show("请选择融资类型!", "提示", MessageBoxIcon.Information, "确定");
                return;
            }
            // The box's percent becomes a long: 5.5 is sent as 550.
            datas.FinancingAllot(datas.MemberInfo.MemberId, (long)(financingRate.Value * 100), ((FinancingAllotInfo)financings.SelectedItems[0].Tag).FinancingType, datas.LocalExchange.ExchangeId, datas.OperatorId.ToString());
        }

        private void Datas_EventAdjustAllotQueryResponse(object sender, DataEventArgs<int, AdjustAllotInfo[]> e)
        {
            // Prefers the entry in the local exchange's currency and falls back to the first
            // entry. It is null when Data2 is null or empty.
            AdjustAllotInfo found = e.Data2 == null ? null : e.Data2.FirstOrDefault(a => a.CurId == datas.LocalExchange.CurId) ?? e.Data2.FirstOrDefault();
            // The list and labels are changed on the control's own thread.
            BeginInvoke(new MethodInvoker(() =>
            {
                AdjustAllotInfo info = found;
                details.Items.Clear();
                if (info == null)
                {
                    // A zero code with no entry means the member has no reserve. A non-zero code
                    // shows the failure text with the code's description.
                    total.Text = e.Data1 == 0 ? "无准备金信息" : "查询失败!" + Resources.GetResultCode(e.Data1);
                    return;
                }
                total.Text = string.Format("总准备金量: {0}    总剩余准备金量: {1}", info.AmountTotal.AsMoney(), info.AmountTotalLeft.AsMoney());
                AdjustAllotPlanInfo plan = info.AllotPlan;
                // With no saved plan both boxes are unchecked and the total rate is 0.
                isTotal.Checked = plan != null && plan.IsTotal;
                rateTotal.Value = plan == null ? 0 : (decimal)plan.RateTotal / 100;
                isRemember.Checked = plan != null && plan.IsRemember;
                // A null detail list is treated as empty, leaving the list blank.
                foreach (AdjustAllotDetail d in info.AllotDetail ?? new List<AdjustAllotDetail>())
                {
                    // Each type takes its rate from the plan entry of the same Type, or 0 without
                    // one. A rate of 2500 shows as "25.00".
                    AdjustAllotPlanDetail p = plan == null || plan.PlanDetail == null ? null : plan.PlanDetail.FirstOrDefault(x => x.Type == d.Type);
                    long r = p == null ? 0 : p.Rate;
                    ListViewItem item = new ListViewItem(new[] { d.Type.ToString(), d.Amount.AsMoney(), d.AmountLeft.AsMoney(), (r / 100.0).ToString("0.00") }) { Tag = d.Type };
                    // Plan() reads the rate back from this tag, not from the shown text.
                    item.SubItems[3].Tag = r;
                    details.Items.Add(item);
                }
            }));
        }

        private void Datas_EventFinancingAllotQueryResponse(object sender, DataEventArgs<int, FinancingAllotInfo[]> e)
        {
            BeginInvoke(new MethodInvoker(() =>
            {
                financings.Items.Clear();
                // Each row keeps its FinancingAllotInfo as Tag for the selection handler and the
                // 融资分配 button.
                foreach (FinancingAllotInfo f in e.Data2)
                    financings.Items.Add(new ListViewItem(new[] { f.FinancingType, (f.Rate / 100.0).ToString("0.00"), f.AllotAmountAvlb.AsMoney(), f.AllotAmount.AsMoney() }) { Tag = f });
            }));
        }

        /// <summary>
        /// The four changes answer with a code only; a success shows the new state by querying again.
        /// </summary>
        private void Datas_EventResponse(object sender, DataEventArgs<int> e)
        {
            BeginInvoke(new MethodInvoker(() =>
            {
                // Code 0 is success. The query is sent before the box opens, so both lists show
                // the new state.
                if (e.Data == 0)
                {
                    Query();
                    MessageBox.Show("操作成功!", "提示", MessageBoxIcon.Information, "确定");
                }
                else
                    MessageBox.Show("操作失败!" + Resources.GetResultCode(e.Data), "提示", MessageBoxIcon.Warning, "确定");
            }));
        }
    }
}
