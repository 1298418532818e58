using System.Collections.Generic;
using System.Windows.Forms;

namespace BankFund
{
    /// <summary>
    /// Lists and helpers the bank panels share: the transfer types and states of the transfer query (110) and the
    /// money conversion between the shown yuan and the stored cents.
    /// </summary>
    internal static class UtilClass
    {
        /// <summary>One item of a combo box: the shown name and the value sent.</summary>
        public class ComboxData
        {
            public string DataName { get; set; }
            public string DataValue { get; set; }

            public override string ToString()
            {
                return DataName;
            }
        }

        /// <summary>Transfer types (query row 5): deposit first, withdrawal second.</summary>
        public static readonly List<ComboxData> FundType = new List<ComboxData>
        {
            new ComboxData { DataName = "入金", DataValue = "1" },
            new ComboxData { DataName = "出金", DataValue = "2" }
        };

        /// <summary>Deposit states of a clearing member (query row 6).</summary>
        public static readonly List<ComboxData> SFundInState = new List<ComboxData>
        {
            new ComboxData { DataName = "成功", DataValue = "0" },
            new ComboxData { DataName = "失败", DataValue = "4" },
            new ComboxData { DataName = "处理中", DataValue = "5" }
        };

        /// <summary>Withdrawal states of a clearing member; 1-4 are the review results of message 542.</summary>
        public static readonly List<ComboxData> SFundOutState = new List<ComboxData>
        {
            new ComboxData { DataName = "成功", DataValue = "0" },
            new ComboxData { DataName = "会员退回", DataValue = "1" },
            new ComboxData { DataName = "中心退回", DataValue = "2" },
            new ComboxData { DataName = "已撤销", DataValue = "3" },
            new ComboxData { DataName = "失败", DataValue = "4" },
            new ComboxData { DataName = "待审核", DataValue = "5" }
        };

        /// <summary>Deposit and withdrawal states of a member that is not a clearing member.</summary>
        public static readonly List<ComboxData> NSFundInOutState = new List<ComboxData>
        {
            new ComboxData { DataName = "成功", DataValue = "0" },
            new ComboxData { DataName = "已撤销", DataValue = "3" },
            new ComboxData { DataName = "失败", DataValue = "4" },
            new ComboxData { DataName = "待审核", DataValue = "5" }
        };

        /// <summary>Fills the combo box's items with the list's own items, so they can be selected by reference.</summary>
        public static void BindDataSource(List<ComboxData> list, ComboBox comboBox)
        {
            comboBox.Items.Clear();
            comboBox.Items.AddRange(list.ToArray());
        }

        /// <summary>The bank screens' money conversion (cents stored, yuan shown).</summary>
        public static class MoneyTransfer
        {
            public static long AccountDisplayToStorage(string display)
            {
                return JALRITIA.DORVITEC.Bank.Controls.MoneyTransfer.AccountDisplayToStorage(display);
            }

            public static string StorageToAccountDisplay(long storage)
            {
                return JALRITIA.DORVITEC.Bank.Controls.MoneyTransfer.StorageToAccountDisplay(storage);
            }
        }
    }
}
