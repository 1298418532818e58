using System;
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 合约信息。
    /// </summary>
    public class ContractInfo
    {
        /// <summary>
        /// 市场代码。
        /// </summary>
        public string ExchangeId { get; private set; }
        /// <summary>
        /// 市场信息。
        /// </summary>
        public ExchangeInfo ExchangeInfo { get; internal set; }
        /// <summary>
        /// 合约ID。
        /// </summary>
        public string ContractId { get; private set; }
        /// <summary>
        /// 合约名称。
        /// </summary>
        public string ContractName { get; private set; }
        /// <summary>
        /// 合约类型。
        /// 0为常规合约，1为远期合约，2为特殊合约。
        /// </summary>
        public string ContractType { get; private set; }
        /// <summary>
        /// 品种代码，用于合约录入。
        /// </summary>
        public string GoodsId { get; private set; }
        /// <summary>
        /// 品种名称。
        /// </summary>
        public string GoodsName { get; set; }
        /// <summary>
        /// 合约初始参考价格。
        /// </summary>
        public long InitPrice { get; private set; }
        /// <summary>
        /// 交易开始日期，格式为 yyyyMMdd。
        /// </summary>
        public string BeginDay { get; private set; }
        /// <summary>
        /// 交易结束日期，格式为 yyyyMMdd。
        /// </summary>
        public string EndDay { get; private set; }
        /// <summary>
        /// 交易时间段。
        /// </summary>
        public string TimeId { get; private set; }
        /// <summary>
        /// 风控等级，0~6分别表示上市风控1~7级，7表示非风控，8表示强制减仓。
        /// </summary>
        public int PrivilegeId { get; private set; }
        /// <summary>
        /// 报价最大涨幅。
        /// </summary>
        public int Up { get; private set; }
        /// <summary>
        /// 报价最大跌幅。
        /// </summary>
        public int Down { get; private set; }
        /// <summary>
        /// 涨跌幅取值方式。
        /// true为比例方式；false为绝对方式。
        /// </summary>
        public bool Ratio { get; private set; }
        /// <summary>
        /// 交易涨跌幅基准，0为当日定盘价，1为前日定盘价。
        /// 现货是按照当天的定盘人民币价格计算，远期是按照当天的市场牌价（即交易参考价）计算。
        /// </summary>
        public string UpdownBase { get; private set; }
        /// <summary>
        /// 熔断参数值，如果是0则表示不熔断。
        /// </summary>
        public int Fuse { get; private set; }
        /// <summary>
        /// 最大交易单位。
        /// </summary>
        public long MaxQtt { get; private set; }
        /// <summary>
        /// 最小交易单位。
        /// </summary>
        public int MinQtt { get; private set; }
        /// <summary>
        /// 每手数量(克)。
        /// </summary>
        public double EachUnit { get; private set; }
        /// <summary>
        /// 交易单位。
        /// </summary>
        public string Unit { get; private set; }
        /// <summary>
        /// 价格类型。
        /// RMB/KG表示人民币/克，USD/KG表示美元/克。
        /// </summary>
        public string PriceType { get; private set; }
        /// <summary>
        /// 计价单位(克)。
        /// </summary>
        public string PriceToEach { get; private set; }
        /// <summary>
        /// 计价单位(币种)。
        /// </summary>
        public string PriceUnit { get; private set; }
        /// <summary>
        /// 最小报价单位。
        /// </summary>
        public long MinDiffPrice { get; private set; }
        /// <summary>
        /// 最小交收单位。
        /// </summary>
        public int MinDeliveryQtt { get; private set; }
        /// <summary>
        /// 税率，用于计算零售保证金。
        /// </summary>
        public float TaxRate { get; private set; }
        /// <summary>
        /// 结算价计算参数。
        /// 0为收盘定价，1为午盘定价，2为定价计算（均价）。
        /// </summary>
        public int ClearingPriceType { get; private set; }
        /// <summary>
        /// 交收类型。
        /// Ａ表示现值交收。
        /// </summary>
        public string DeliveryType { get; private set; }
        /// <summary>
        /// 持仓限额。
        /// </summary>
        public long PositionLimit { get; private set; }
        /// <summary>
        /// 平仓价计算参数描述，0为市场方，1为会员方，2为计算（中间价）。
        /// </summary>
        public int BalancePriceType { get; private set; }
        /// <summary>
        /// 平仓类型（参数描述）。
        /// A:强制平仓（市场方价格）,B:强制平仓（成交开仓价）,C:强制平仓（会员方价格）,D:强制平仓（均价）.
        /// </summary>
        public string BalanceType { get; private set; }
        /// <summary>
        /// 是否可交易。
        /// true为可交易；false为不可交易。
        /// </summary>
        public bool IsValid { get; private set; }
        /// <summary>
        /// 合约状态（当前交易状态）。
        /// 参考品种资料：交易状态。
        /// </summary>
        public ContractStatus Status { get; private set; }
        /// <summary>
        /// 合约品种对应的定金规则。
        /// </summary>
        public DepositRate DepositRate { get; internal set; }
        /// <summary>
        /// 合约品种对应的费用规则。
        /// </summary>
        public Dictionary<ItemId, FeeRate> FeeRate { get; internal set; }

        /// <summary>
        /// 合约价格结果保留的小数点位数。
        /// </summary>
        public int PriceDecimalPlaces { get; private set; }

        /// <summary>
        /// 合约汇率 (实时行情 只对合约汇率重新赋值)
        /// </summary>
        public double ExchangeRate { get; set; }

        /// <summary>
        /// 上一次合约汇率 (初始化登陆时调用data包初始化汇率)
        /// </summary>
        public double ExchangeRateLast { get; set; }

        /// <summary>
        /// 币种信息
        /// </summary>
        public CurrencyInfo CurInfo { get; set; }

        /// <summary>
        /// 合约价格计量单位名称(币种)
        /// </summary>
        public string PriceUnitName
        {
            // Gives an empty string rather than null when no currency is attached.
            get { return CurInfo == null ? String.Empty : CurInfo.CurUnit; } 
        }

        /// <summary>
        /// 构建合约对象。
        /// </summary>
        /// <param name="exchangeId">市场代码。</param>
        /// <param name="contractId">合约ID。</param>
        /// <param name="contractName">合约名称。</param>
        /// <param name="contractType">合约类型。</param>
        /// <param name="goodsId">品种代码。</param>
        /// <param name="initPrice">合约初始参考价格。</param>
        /// <param name="beginDay">交易开始日期。</param>
        /// <param name="endDay">交易结束日期。</param>
        /// <param name="timeId">交易时间段。</param>
        /// <param name="privilegeId">风控等级。</param>
        /// <param name="up">报价最大涨幅。</param>
        /// <param name="down">报价最大跌幅。</param>
        /// <param name="ratio">涨跌幅取值方式。 true:比例方式；false:绝对方式。</param>
        /// <param name="updownBase">交易涨跌幅基准。0为当日定盘价，1为前日定盘价。现货是按照当天的定盘人民币价格计算，远期是按照当天的市场牌价（即交易参考价）计算。</param>
        /// <param name="fuse">熔断参数值。如果是0则表示不熔断。</param>
        /// <param name="maxQtt">最大交易单位。</param>
        /// <param name="minQtt">最小交易单位。</param>
        /// <param name="eachUnit">每手数量(克)。</param>
        /// <param name="unit">交易单位。</param>
        /// <param name="priceType">价格类型。</param>
        /// <param name="priceToEach">计价单位(克)。</param>
        /// <param name="priceUnit">计价单位(币种)。</param>
        /// <param name="minDiffPrice">最小报价单位。</param>
        /// <param name="minDeliveryQtt">最小交收单位。</param>
        /// <param name="taxRate">税率，用于计算零售保证金。</param>
        /// <param name="clearingPriceType">结算价计算参数。0为收盘定价，1为午盘定价，2为定价计算（均价）。</param>
        /// <param name="deliveryType">交收类型。Ａ表示现值交收。</param>
        /// <param name="positionLimit">持仓限额。</param>
        /// <param name="balancePriceType">平仓价计算参数描述（0为市场方，1为会员方，2：为计算（中间价））（平仓类型 A:强制平仓（市场方价格）,B:强制平仓（成交开仓价）,C:强制平仓（会员方价格）,D:强制平仓（均价）. ）。</param>
        /// <param name="balanceType">平仓类型（参数描述）。A:强制平仓（市场方价格）,B:强制平仓（成交开仓价）,C:强制平仓（会员方价格）,D:强制平仓（均价）.。</param>
        /// <param name="isValid">是否可交易。true为可交易；false为不可交易。</param>
        /// <param name="status">合约状态。当前交易状态。参考品种资料：交易状态。</param>
        /// <param name="exchangeRate">合约汇率</param>
        internal ContractInfo(
            string exchangeId,
            string contractId, string contractName, string contractType, string goodsId,
            long initPrice, string beginDay, string endDay, string timeId, int privilegeId,
            int up, int down, bool ratio, string updownBase, int fuse,
            long maxQtt, int minQtt, double eachUnit,
            string unit, string priceType, string priceToEach, string priceUnit,
            long minDiffPrice, int minDeliveryQtt, float taxRate,
            int clearingPriceType, string deliveryType, long positionLimit,
            int balancePriceType, string balanceType, bool isValid,
            ContractStatus status, double exchangeRate)
        {
            ExchangeId = exchangeId;
            ContractId = contractId;
            ContractName = contractName;
            ContractType = contractType;
            GoodsId = goodsId;
            InitPrice = initPrice;
            BeginDay = beginDay;
            EndDay = endDay;
            TimeId = timeId;
            PrivilegeId = privilegeId;
            Up = up;
            Down = down;
            Ratio = ratio;
            UpdownBase = updownBase;
            Fuse = fuse;
            MaxQtt = maxQtt;
            MinQtt = minQtt;
            EachUnit = eachUnit;
            Unit = unit;
            PriceType = priceType;
            PriceToEach = priceToEach;
            PriceUnit = priceUnit;
            MinDiffPrice = minDiffPrice;
            MinDeliveryQtt = minDeliveryQtt;
            TaxRate = taxRate;
            ClearingPriceType = clearingPriceType;
            DeliveryType = deliveryType;
            PositionLimit = positionLimit;
            BalancePriceType = balancePriceType;
            BalanceType = balanceType;
            IsValid = isValid;
            Status = status;
            // Places are counted on the unscaled values, using the factor as it stands at
            // construction. A later change to the static field does not update existing contracts.
            // Example: MinDiffPrice 5 becomes 0.05, which has 2 places. InitPrice 123450 becomes
            // 1234.5, which has 1. The result is 2.
            PriceDecimalPlaces = Math.Max(GetPriceDecimalPlaces((double)MinDiffPrice / MONEY_CONVERSION_FACTOR), //跟据单位报价量取小数保留位数
                GetPriceDecimalPlaces((double)InitPrice / MONEY_CONVERSION_FACTOR)); //取的时候应取单位报价量小数保留位数与现价小数保留位数的较大者
            // ExchangeRateLast and CurInfo are not set by the constructor.
            ExchangeRate = exchangeRate;
        }


        /// <summary>
        /// 获取价格小数点位数
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private int GetPriceDecimalPlaces(double p)
        {
            // Digits are counted after '.' in the double's default text, which follows the current
            // culture's formatting. Example: 0.05 gives "0.05", the dot is at index 1, and 4 - 1 -
            // 1 = 2.
            string decimalPart = p.ToString();
            int index = decimalPart.IndexOf('.');
            // A value whose text has no '.', such as a whole number, gives 0.
            if (index == -1)
                return 0;
            return decimalPart.Length - index - 1;
            
        }

        /// <summary>
        /// 费用费率。
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public FeeRate this[ItemId itemId]
        {
            get
            {
                FeeRate fee = null;
                // Returns null when no fee table is attached or the item has no entry.
                if (FeeRate != null) FeeRate.TryGetValue(itemId, out fee);
                return fee;
            }
        }

        /// <summary>
        /// 交货月，形如 2009年07月，用于合约标识。
        /// </summary>
        public string DeliveryMonth
        {
            get
            {
                string ret = string.Empty;
                // The last four characters of ContractId are read as a two-digit year and a
                // two-digit month, with no check that they are digits. Example: an id ending in
                // 0907 gives 09年07月. Ids shorter than four characters give an empty string.
                if (!string.IsNullOrEmpty(ContractId) && ContractId.Length >= 4)
                    ret = string.Format("{0}年{1}月", ContractId.Substring(ContractId.Length - 4, 2), ContractId.Substring(ContractId.Length - 2, 2));
                return ret;
            }
        }
        /// <summary>
        /// 获取一个 System.String，其中包括合约交货月和合约名称。
        /// </summary>
        /// <returns>一个 System.String，其中包括合约交货月和合约名称。</returns>
        public override string ToString()
        {
            // When DeliveryMonth is empty or GoodsName is null, the text still contains the
            // separating space.
            return string.Format("{0} {1}", DeliveryMonth, GoodsName);
        }

        /// <summary>
        /// 将当前实例的属性与目标实例相同名称的属性进行全面的值复制。
        /// </summary>
        /// <param name="info">需要应用改变的目标实例对象。</param>
        public void CopyTo(ContractInfo info)
        {
            // ExchangeInfo, GoodsName, Status, DepositRate, FeeRate, ExchangeRate,
            // ExchangeRateLast and CurInfo are not copied. The target keeps its own values for
            // these.
            info.ExchangeId = ExchangeId;
            info.ContractId = ContractId;
            info.ContractName = ContractName;
            info.ContractType = ContractType;
            info.GoodsId = GoodsId;
            info.InitPrice = InitPrice;
            info.BeginDay = BeginDay;
            info.EndDay = EndDay;
            info.TimeId = TimeId;
            info.PrivilegeId = PrivilegeId;
            info.Up = Up;
            info.Down = Down;
            info.Ratio = Ratio;
            info.UpdownBase = UpdownBase;
            info.Fuse = Fuse;
            info.MaxQtt = MaxQtt;
            info.MinQtt = MinQtt;
            info.EachUnit = EachUnit;
            info.Unit = Unit;
            info.PriceType = PriceType;
            info.PriceToEach = PriceToEach;
            info.PriceUnit = PriceUnit;
            info.MinDiffPrice = MinDiffPrice;
            info.MinDeliveryQtt = MinDeliveryQtt;
            info.TaxRate = TaxRate;
            info.ClearingPriceType = ClearingPriceType;
            info.DeliveryType = DeliveryType;
            info.PositionLimit = PositionLimit;
            info.BalancePriceType = BalancePriceType;
            info.BalanceType = BalanceType;
            info.IsValid = IsValid;
            info.PriceDecimalPlaces = PriceDecimalPlaces;
        }

        private bool riskAccepted;

        /// <summary>
        /// 风险揭示：合约首次选用前由 checker 询问一次，接受后不再询问；没有 checker 时不询问。
        /// </summary>
        public bool RiskStatement(RiskStatemenetAction checker)
        {
            return riskAccepted || checker == null || (riskAccepted = checker(this));
        }


        /// <summary>
        /// 金额转换因子
        /// </summary>
        public static int MONEY_CONVERSION_FACTOR = 100;
    }
}
