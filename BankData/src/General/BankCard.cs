namespace JALRITIA.DORVITEC.Bank.Data.General 
{
    /// <summary>
    /// Record of card number prefix details: Bin, bank code, card type and bank name.
    /// </summary>
    public class BankCard 
    {
         /// <summary>获取 Bin。</summary>
        public string Bin { get; set; }
        /// <summary>获取 BankCode。</summary>
        public string BankCode { get; set; }
        /// <summary>获取 CardType。</summary>
        public string CardType { get; set; }
        /// <summary>获取 BankName。</summary>
        public string BankName { get; set; }
    }
}
