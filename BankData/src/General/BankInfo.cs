/*
 * Holds one bank branch record with its number, area code and bank code; ToString returns only
 * BankBranch.
 */
namespace JALRITIA.DORVITEC.Bank.Data.General {
    public class BankInfo {
        public string BankNo { get; set; }
        public string BankBranch { get; set; }

        public string AreaCode { get; set; }

        public string BankCode { get; set; }

        public override string ToString() {
            return BankBranch;
        }
    }
}
