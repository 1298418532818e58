/*
 * Represents the two trade directions as two shared instances, each holding its display character
 * and a colour (red for buy, green for sell). Parse maps a boolean to one of them, and TextParse
 * maps the text back to a boolean.
 */
using System;
using System.Drawing;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public class BuyOrSell
    {
        public bool BuyDirection { get; private set; }
        public string Text { get; private set; }
        public Color Color { get; private set; }
        private BuyOrSell(bool buyDirection) {
            BuyDirection = buyDirection;
            Text = buyDirection ? "买" : "卖";
            Color = buyDirection ? Color.Red : Color.Green; 
        }
        
        /// <summary>
        /// Returns one of the two shared instances rather than a new object, so results can be
        /// compared by reference.
        /// </summary>
        public static BuyOrSell Parse(bool buyDirection) {
            return buyDirection ? Buy : Sell;
        }

        public override string ToString(){return Text;}
        /// <summary>
        /// 订立或变更：开仓为本方向的订立，平仓变更的是对方向的持仓，如卖出平仓为“采购变更”。
        /// </summary>
        public static string ToString(bool buyDirection, OffsetFlag offsetFlag)
        {
            if (offsetFlag == OffsetFlag.Open)
                return buyDirection ? "采购订立" : "销售订立";
            return buyDirection ? "销售变更" : "采购变更";
        }

        public static readonly BuyOrSell Buy = new BuyOrSell(true);
        public static readonly BuyOrSell Sell = new BuyOrSell(false);

        public static bool TextParse(string str)
        {
            // True only for the exact buy character; the sell text, null or any other string gives
            // false.
            return "买".Equals(str);
        }
    }
}
