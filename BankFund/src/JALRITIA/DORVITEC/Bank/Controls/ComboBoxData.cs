/*
 * Holds Text and Value pairs for combo boxes. It provides fixed option arrays for the in/out type
 * and for the in and out status filters, each starting with the shared Empty entry. Helpers find
 * an entry by value and build entries from a currency list. ToString returns Text, which is what a
 * ComboBox shows for items when no DisplayMember is set.
 */
using JALRITIA.DORVITEC.Bank.Data.General;

namespace JALRITIA.DORVITEC.Bank.Controls
{
    /// <summary>
    /// key-value结构
    /// </summary>
    class ComboBoxData
    {
        /// <summary>
        /// 键
        /// </summary>
        public string Value { get; private set; }
        /// <summary>
        /// 值
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// 空实例
        /// </summary>
        public static readonly ComboBoxData Empty = new ComboBoxData() { Text = string.Empty, Value = string.Empty };
        /// <summary>
        /// 出入金类型 入金实例-业务要求常量
        /// </summary>
        public static readonly ComboBoxData InoutType_In = new ComboBoxData() { Text = "入金", Value = "1" };
        /// <summary>
        /// 出入金类型 出金实例-业务要求常量
        /// </summary>
        public static readonly ComboBoxData InoutType_Out = new ComboBoxData() { Text = "出金", Value = "2" };
        /// <summary>
        /// 出入金类型 空
        /// </summary>
        public static ComboBoxData[] InoutType { get; } = new ComboBoxData[]
        {
            Empty, ComboBoxData.InoutType_In, ComboBoxData.InoutType_Out
        };
        /// <summary>
        /// 入金状态
        /// </summary>
        public static ComboBoxData[] InState { get; } = new ComboBoxData[]
        {
              Empty
            , new ComboBoxData { Value = "-1", Text = "未处理" }
            , new ComboBoxData { Value = "-3", Text = "待银行处理" }
            , new ComboBoxData { Value = "-4", Text = "中心确认" }
            , new ComboBoxData { Value = "-6", Text = "BROKER驳回" }
            , new ComboBoxData { Value = "-7", Text = "银行确认" }
            , new ComboBoxData { Value = "0", Text = "处理失败" }
        };
        /// <summary>
        /// 出金状态
        /// </summary>
        public static ComboBoxData[] OutState { get; } = new ComboBoxData[]
        {
              Empty
              , new ComboBoxData { Value = "-1", Text = "未处理" }
              , new ComboBoxData { Value = "-2", Text = "撤销" }
              , new ComboBoxData { Value = "-3", Text = "待银行处理" }
              , new ComboBoxData { Value = "-4", Text = "中心确认" }
              , new ComboBoxData { Value = "-5", Text = "银行驳回" }
              , new ComboBoxData { Value = "-6", Text = "BROKER驳回" }
              , new ComboBoxData { Value = "-7", Text = "银行确认" }
              , new ComboBoxData { Value = "0", Text = "处理失败" }
        };


        public override string ToString()
        {
            return this.Text;
        }

        /// <summary>
        /// Compares Value ordinally, in array order. With no match, including a null value, it
        /// returns Empty rather than null. For example, Find(InState, "-2") returns Empty because
        /// "-2" exists only in OutState.
        /// </summary>
        public static ComboBoxData Find(ComboBoxData[] datas, string value)
        {
            foreach (var s in datas)
            {
                if (s.Value.Equals(value))
                {
                    return s;
                }
            }
            return ComboBoxData.Empty;
        }
        /// <summary>
        /// 根据允许的币种Id获取ComboBoxData数组
        /// </summary>
        /// <param name="currencies">币种数组</param>
        /// <param name="allows">需要的币种</param>
        /// <returns></returns>
        public static ComboBoxData[] ValueOf(ICurrency[] currencies, string[] allows)
        {
            // The result follows the order of currencies, not of allows. An id listed twice in
            // allows is added twice, and allowed ids with no matching currency are dropped. For
            // example, currencies A, B, C with allows [C, A] give A then C.
            System.Collections.Generic.List<ComboBoxData> list = new System.Collections.Generic.List<ComboBoxData>(currencies.Length);
            foreach (ICurrency s in currencies)
            {
                for (int i = 0; i < allows.Length; i++)
                {
                    if (allows[i].Equals(s.CurId))
                    {
                        list.Add(new ComboBoxData { Text = s.CurName, Value = s.CurId });
                    }
                }
            }
            return list.ToArray();
        }
    }
}
