#region 使用空间引用

using System;

using JALRITIA.DORVITEC.Trade.Data;

#endregion



namespace JALRITIA.DORVITEC.Trade.Controls
{
    #region 行情项目处理事件类

    /// <summary>
    /// 行情项目处理事件类
    /// </summary>
    public class ContractQuotationEventArgs : EventArgs
    {
        
        # region 内部枚举

        /// <summary>
        /// 行情报价表 Flat名称
        /// </summary>
        public enum RowType
        {
            /// <summary>
            /// Row flags use the low bits and column flags use bits 20 and 21, so one TypeCode can
            /// carry a row and a column together; BUY | PRICE is 0x100001.
            /// </summary>
            BUY = 0x1,
            SELL = 0X4,
            NEW = 0X8,
            HIGHEST = 0X10,
            LOWEST = 0X20,
            UP = 0X40,
            DOWN = 0X80,
            AVERAGE = 0X100,
            PRE_SETTLEMENT = 0X200,
            OPEN = 0X400,
            SETTLEMENT = 0X800,
            POSI_QTT = 0X1000,
            // The rows of the newer near and position tables, named after the cells they stand
            // for; SELLS1/BUYS1 are the first sell and buy prices, SELL1/BUY1 their quantities.
            SELLS1 = SELL,
            BUYS1 = BUY,
            CLOSE = NEW,
            HIGH = HIGHEST,
            LOW = LOWEST,
            SELL1 = SELL,
            BUY1 = BUY,
        }

        /// <summary>
        /// 行情报价表: the near table holds prices and the position table quantities, so each
        /// carries the flag of its column.
        /// </summary>
        public enum TableType
        {
            Near = (int)ColumnType.PRICE,
            Position = (int)ColumnType.QTY,
        }

        /// <summary>
        /// 行情报价表 Flat名称
        /// </summary>
        public enum ColumnType
        {
            PRICE = 0x100000,    // 价格列
            QTY = 0x200000,     // 数量列
        }

        #endregion

        #region 私有变量 建构函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="exchangeId">交易所编码</param>
        /// <param name="contractId">合约编码</param>
        /// <param name="typeCode">行情报价表 Flat</param>
        /// <param name="value">价格或数量</param>
        /// <param name="level">档位</param>
        public ContractQuotationEventArgs(string exchangeId, string contractId, int typeCode, long value, int level)
        {
            this.ExchangeId = exchangeId;
            this.ContractId = contractId;
            this.TypeCode = typeCode;
            this.Value = value;
            this.Level = level;
        }
        #endregion

        #region 属性定义
        /// <summary>
        /// 获取交易所编码
        /// </summary>
        public string ExchangeId { get; private set; }

        /// <summary>
        /// 获取合约编码
        /// </summary>
        public string ContractId { get; private set; }

        /// <summary>
        /// 获取报价表Flat名称
        /// </summary>
        public int TypeCode { get; private set; }

        /// <summary>
        /// 获取数值
        /// </summary>
        public long Value { get; private set; }

        /// <summary>
        /// 获取档位
        /// </summary>
        public int Level { get; private set; }
        #endregion

        #region 功能函数
        /// <summary>
        /// 判断报价表Flat为value的内容是否存在type类型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool Has(int value, RowType type)
        {
            // True only when every bit of type is set. Has(0x100001, RowType.BUY) is true, but
            // Has(0x100001, RowType.SELL) is false.
            return (value & (int)type) == (int)type;
        }

        /// <summary>
        /// 判断报价表Flat为value的内容是否存在type类型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool Has(int value, ColumnType type)
        {
            // Same test for column flags: with 0x100001, ColumnType.PRICE gives true and
            // ColumnType.QTY gives false.
            return (value & (int)type) == (int)type;
        }

        #endregion
    }

    #endregion   
}
