/*
 * Carries a clicked position row together with the mouse details of the click. It also carries
 * flags for buy direction, deposit or receipt way, price or quantity, and today's position.
 */
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public class PositionClickEventArgs : MouseEventArgs
    {
        public Position Position { get; private set; }
        public bool IsBuyDirection { get; private set; }
        public bool IsDepositWay { get; private set; }
        public bool PriceOrQtt { get; private set; }
        public bool IsToday { get; private set; }

        /// <summary>
        /// Copies the button, click count, coordinates and wheel delta from m, so m must not be
        /// null.
        /// </summary>
        public PositionClickEventArgs(Position position, bool buyDirection, bool depositWay, bool priceOrQtt, bool today, MouseEventArgs m)
            : base(m.Button, m.Clicks, m.X, m.Y, m.Delta)
        {
            this.Position = position;
            this.IsBuyDirection = buyDirection;
            this.IsDepositWay = depositWay;
            this.PriceOrQtt = priceOrQtt;
            this.IsToday = today;
        }
    }
}
