using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 持仓查询(F6) in the non-T5 mode, and the positions tab of AccountPage: the position sums of
    /// PositionPageT5, whose 转现货交割 (delivery) button the hosts may hide.
    /// </summary>
    public class PositionPage : PositionPageT5
    {
        public bool DeliveryButtonVisble
        {
            get { return DeliveryButton.Visible; }
            set { DeliveryButton.Visible = value; }
        }

        private Control DeliveryButton { get { return Controls.Find("btnSpotOut", true)[0]; } }
    }
}
