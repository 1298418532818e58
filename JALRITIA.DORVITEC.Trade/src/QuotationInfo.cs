/*
 * Holds one quote snapshot for a contract and adds client-side price-limit data to it. The
 * constructor sets the market figures and order-book levels. The fuse fields start as false and 0
 * and are filled only by one of the two CountFuse methods, or copied from an earlier quote by
 * CountFuseCopyTo so that a new snapshot keeps limits already worked out.
 */
using System;
using System.Linq;
using System.Text;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 行情信息
    /// </summary>
    public class QuotationInfo
    {
        /// <summary>
        /// 顺序号
        /// </summary>
        public Int64 Sequence { get; private set; }

        /// <summary>
        /// 日期时间
        /// </summary>
        public int DateTime { get; private set; }

        /// <summary>
        /// 日期时间(毫秒)
        /// </summary>
        public Int64 DateTimeTick { get; private set; }
        
        /// <summary>
        /// 合约编号
        /// </summary>
        public string ContractId { get; private set; }

        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeId { get; private set; }

        /// <summary>
        /// 开盘价
        /// </summary>
        public Int64 Open { get; private set; }

        /// <summary>
        /// 最高价
        /// </summary>
        public Int64 High { get; private set; }

        /// <summary>
        /// 最低价
        /// </summary>
        public Int64 Low { get; private set; }

        /// <summary>
        /// 最新价
        /// </summary>
        public Int64 New { get; private set; }

        /// <summary>
        /// 上日收盘价
        /// </summary>
        public Int64 LastClose { get; private set; }

        /// <summary>
        /// 均价
        /// </summary>
        public Int64 Average { get; private set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public Int64 Volume { get; private set; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public Int64 Amount { get; private set; }

        /// <summary>
        /// 持仓量
        /// </summary>
        public Int64 Position { get; private set; }

        /// <summary>
        /// 实时持仓量
        /// </summary>
        public Int64 Qtt { get; private set; }

        /// <summary>
        /// 跌幅板
        /// </summary>
        public Int64 DownLimit { get; private set; }

        /// <summary>
        /// 涨幅板
        /// </summary>
        public Int64 UpLimit { get; private set; }

        /// <summary>
        /// 中间价
        /// </summary>
        public Int64 BalancePrice { get; private set; }

        /// <summary>
        /// 合约名称
        /// </summary>
        public string ContractName { get; private set; }

        /// <summary>
        /// 基价
        /// </summary>
        public Int64 BasePrice { get; private set; }

        /// <summary>
        /// 昨持仓量
        /// </summary>
        public Int64 LastPosition { get; private set; }

        /// <summary>
        /// 委买档位
        /// </summary>
        public Int64[][] Buy { get; private set; }

        /// <summary>
        /// 委卖档位
        /// </summary>
        public Int64[][] Sell { get; private set; }

        /// <summary>
        /// 是否计算涨跌停（客户端自行处理）
        /// </summary>
        public bool IsCountFuse { get; private set; }

        /// <summary>
        /// 是否已到达涨跌停
        /// </summary>
        public bool Fused { get; private set; }

        /// <summary>
        /// 涨幅板（真实）
        /// </summary>
        public Int64 FuseUpLimit { get; private set; }

        /// <summary>
        /// 跌幅板（真实）
        /// </summary>
        public Int64 FuseDownLimit { get; private set; }

        /// <summary>
        /// 合约小数位
        /// </summary>
        public int PriceDecimalPlaces { get; set; }

        /// <summary>
        /// The constructor is public, so quotes can be built outside the assembly. The parameters
        /// downList and upList feed DownLimit and UpLimit, and PriceDecimalPlaces and the fuse
        /// fields are not among the arguments.
        /// </summary>
        public QuotationInfo(Int64 sequence, int dateTime, Int64 dateTimeTick, string contractId, string exchangeId, Int64 open, Int64 high, Int64 low, Int64 @new, Int64 lastClose, Int64 average, Int64 volume, Int64 amount, Int64 position, Int64 qtt, Int64 downList, Int64 upList, Int64 balancePrice, string contractName, Int64 basePrice, Int64 lastPosition, Int64[][] buy, Int64[][] sell)
        {
            Sequence = sequence;
            DateTime = dateTime;
            DateTimeTick = dateTimeTick;
            ContractId = contractId;
            ExchangeId = exchangeId;
            Open = open;
            High = high;
            Low = low;
            New = @new;
            LastClose = lastClose;
            Average = average;
            Volume = volume;
            Amount = amount;
            Position = position;
            Qtt = qtt;
            DownLimit = downList;
            UpLimit = upList;
            BalancePrice = balancePrice;
            ContractName = contractName;
            BasePrice = basePrice;
            LastPosition = lastPosition;
            // Buy and Sell keep the caller's jagged arrays by reference, so later changes the
            // caller makes to them show through this quote.
            Buy = buy;
            Sell = sell;
        }

        /// <summary>
        /// Marks the quote as fused and copies UpLimit and DownLimit into the fuse limits, with no
        /// calculation.
        /// </summary>
        internal void CountFuse()
        {
            IsCountFuse = true;
            Fused = true;
            FuseUpLimit = UpLimit;
            FuseDownLimit = DownLimit;
        }

        /// <summary>
        /// 计算涨跌停
        /// </summary>
        /// <param name="fuse"></param>
        /// <param name="minDiffPrice"></param>
        internal void CountFuse(int fuse, Int64 minDiffPrice)
        {
            // Sets IsCountFuse, then derives both limits from BasePrice through
            // TradingUtils.CountFuseUpDown with the given fuse value and minimum price step;
            // UpLimit and DownLimit play no part on this path.
            IsCountFuse = true;
            // Fused is cleared here even if an earlier call had set it, so whichever CountFuse
            // call runs last decides its value.
            Fused = false;
            Int64 upValue, downValue;
            TradingUtils.CountFuseUpDown(BasePrice, fuse, minDiffPrice, out upValue, out downValue);
            FuseUpLimit = upValue;
            FuseDownLimit = downValue;
        }

        /// <summary>
        /// Copies the four fuse fields onto info and leaves everything else on info unchanged;
        /// limits the target had already computed are overwritten.
        /// </summary>
        internal void CountFuseCopyTo(QuotationInfo info)
        {
            info.IsCountFuse = this.IsCountFuse;
            info.Fused = this.Fused;
            info.FuseUpLimit = this.FuseUpLimit;
            info.FuseDownLimit = this.FuseDownLimit;
        }

        #region 实现父方法
        /// <summary>
        /// Produces the exchange id, contract id and balance price separated by single spaces, for
        /// example "EX C1 12345". A null id appends nothing but leaves its space in place.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(this.ExchangeId);
            builder.Append(" ");
            builder.Append(this.ContractId);
            builder.Append(" ");
            builder.Append(this.BalancePrice);
            return builder.ToString();
        }
        #endregion
    }
}
