using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 个性化设置: one check box per UserSet option, written straight to UserSetData on every
    /// change as SoundSetPage does, plus two check boxes that show or hide the position tabs of the
    /// main window (IsShowPositionChanged: 提单汇总/明细, IsShowPositionNetChanged: 订货查询/明细-简).
    /// Those two are not stored; the main window starts with the first shown and the second hidden.
    /// </summary>
    public class UserSetPage : TradeControl
    {
        private static readonly string[] names = { "IsCheckOnOrder", "IsCheckOnCancel", "IsKeepOrderPrice", "IsKeepOrderQtt", "IsQotationLinkage", "IsShowFastPriceBox", "IsShowMyselfOrder", "IsShowMyselfDeal", "IsAutoSaveAttributes" };
        private static readonly string[] texts = { "挂牌前确认", "撤单前确认", "挂牌后保留价格", "挂牌后保留数量", "点击行情时填入挂牌界面", "显示快速价格选择框", "只显示自己的挂牌", "只显示自己的成交", "退出时自动保存界面布局" };

        private CheckBox[] options = new CheckBox[names.Length];
        private CheckBox isShowPosition, isShowPositionNet;
        private bool inited;

        public event EventHandler<JALRITIA.DORVITEC.Trade.DataEventArgs<bool>> IsShowPositionChanged;
        public event EventHandler<JALRITIA.DataEventArgs<bool>> IsShowPositionNetChanged;

        public UserSetPage()
        {
            for (int i = 0; i < names.Length; i++)
            {
                options[i] = Check(names[i], texts[i], i);
                options[i].CheckedChanged += OnOptionChanged;
            }
            isShowPosition = Check("IsShowPosition", "显示提单汇总、提单明细", names.Length);
            isShowPosition.Checked = true;
            isShowPosition.CheckedChanged += (s, e) => { if (IsShowPositionChanged != null) IsShowPositionChanged(this, new JALRITIA.DORVITEC.Trade.DataEventArgs<bool>(isShowPosition.Checked)); };
            isShowPositionNet = Check("IsShowPositionNet", "显示订货查询-简、订货明细-简", names.Length + 1);
            isShowPositionNet.CheckedChanged += (s, e) => { if (IsShowPositionNetChanged != null) IsShowPositionNetChanged(this, new JALRITIA.DataEventArgs<bool>(isShowPositionNet.Checked)); };
            Name = "UserSetPage";
            Size = new Size(500, 300);
        }

        private CheckBox Check(string name, string text, int i)
        {
            CheckBox box = new CheckBox { Name = name, Text = text, AutoSize = true, BackColor = Color.Transparent, Location = new Point(10 + 240 * (i % 2), 10 + 30 * (i / 2)) };
            Controls.Add(box);
            return box;
        }

        protected override void OnActive(object sender, object messageSender, object datas, ControlEvents events)
        {
            base.OnActive(sender, messageSender, datas, events);
            inited = false;
            UserSet set = UserSetData.GetUserSet(Datas.UserId);
            for (int i = 0; i < names.Length; i++)
                options[i].Checked = (bool)typeof(UserSet).GetProperty(names[i]).GetValue(set, null);
            inited = true;
        }

        private void OnOptionChanged(object sender, EventArgs e)
        {
            if (!inited) return;
            // Read afresh so that a change made elsewhere since loading is kept.
            UserSet set = UserSetData.GetUserSet(Datas.UserId);
            CheckBox box = (CheckBox)sender;
            typeof(UserSet).GetProperty(box.Name).SetValue(set, box.Checked, null);
            UserSetData.Save(Datas.UserId, set);
        }
    }
}
