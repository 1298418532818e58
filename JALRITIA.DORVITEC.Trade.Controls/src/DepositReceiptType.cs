/*
 * Models the choice between deposit and warehouse-receipt trading as two shared instances, each
 * holding its display text. Parse picks one by a boolean, and TextParse maps the text back.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public class DepositReceiptType
    {
        public bool IsDeposit { get; private set; }
        public OrderType OrderType { get; private set; }
        public bool BuyDirection { get; private set; }
        public string Text { get; private set; }

        private DepositReceiptType(bool deposit) {
            IsDeposit = deposit;
            Text = deposit ? "订金" : "仓单";
        }

        public override string ToString(){return Text;}
        
        public static DepositReceiptType Parse(bool deposit) {
            return deposit ? DEPOSIT : RECEIPT;
        }

        /// <summary>
        /// Returns the same shared instance as Parse(deposit).
        /// </summary>
        public static DepositReceiptType Parse(bool deposit, OrderType orderType, bool buyDirection) {
            return Parse(deposit);
        }
        
        public static readonly DepositReceiptType DEPOSIT = new DepositReceiptType(true);
        public static readonly DepositReceiptType RECEIPT = new DepositReceiptType(false);
        public static bool TextParse(string str)
        {
            // True only for the exact deposit text; any other string or null gives false.
            return "订金".Equals(str);
        }
    }
}
