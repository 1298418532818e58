/*
 * Shows the member's details as a two-column table of fixed titles and value labels. The table is
 * built once in the constructor and refilled from Datas.MemberInfo each time the page becomes
 * active. titles and Values must keep the same order and length, because row i shows title i
 * beside value i.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 会员信息: the member's details from the MemberInfo push (53), one "title: value" row each.
    /// The rows are filled each time the settings tab is shown.
    /// </summary>
    public class MemberInfoPage : TradeControl
    {
        private static readonly string[] titles = { "会员编号", "客户全称", "会员类型", "市场名称", "客户号", "地址", "联系人", "联系电话", "联系手机", "开户银行", "银行账号", "保证金账户名", "保证金账户", "员工编号" };

        private static string[] Values(MemberInfo m)
        {
            // Client ids are joined with commas, so {"A","B"} shows as "A,B"; a null array gives
            // an empty row instead of an exception.
            return new[] { m.MemberId, m.FullName, m.MemberType, m.MarketName, string.Join(",", m.ClientIds ?? new string[0]), m.OfficeAddress, m.Contractor, m.ContractTelephone, m.ContractMobile, m.BankName, m.BankAccount, m.CenterAccountName, m.CenterAccount, m.Servant };
        }

        private TableLayoutPanel table;
        /// <summary>
        /// One label is kept per title, so OnActive can set the texts by index without searching
        /// the table.
        /// </summary>
        private Label[] values = new Label[titles.Length];

        public MemberInfoPage()
        {
            table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 2, BackColor = Color.Transparent, Padding = new Padding(10) };
            // The title column is fixed at 110 pixels, and the value column takes the rest of the
            // width.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            for (int i = 0; i < titles.Length; i++)
            {
                table.Controls.Add(new Label { Text = titles[i] + "：", AutoSize = true, Margin = new Padding(3, 5, 3, 5) }, 0, i);
                values[i] = new Label { Name = "value" + i, AutoSize = true, Margin = new Padding(3, 5, 3, 5) };
                table.Controls.Add(values[i], 1, i);
            }
            Controls.Add(table);
            Name = "MemberInfoPage";
            Size = new Size(500, 400);
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            // Before the gateway data has arrived there is no member yet, and the rows stay empty.
            MemberInfo member = Datas == null ? null : Datas.MemberInfo;
            // With no member, an array of nulls of the same length is used, and the loop below
            // turns each null into an empty string.
            string[] texts = member == null ? new string[titles.Length] : Values(member);
            for (int i = 0; i < titles.Length; i++)
                values[i].Text = texts[i] ?? string.Empty;
        }
    }
}
