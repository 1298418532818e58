/*
 * Plain data holders for exchange records. TradingDayInfo is fixed once constructed, while
 * FinancingInfo and FinancingAllotInfo expose public setters so callers fill them field by field.
 * None of the members computes or validates anything; each object only carries the values passed
 * in or assigned.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Data
{
    public class TradingDayInfo
    {
        public string ExchangeId
        {
            get;
            private set;
        }

        public string OpenDay
        {
            get;
            private set;
        }

        public string PerOpenDay
        {
            get;
            private set;
        }

        public double ExchangeRate
        {
            get;
            private set;
        }

        /// <summary>
        /// Copies the four arguments as given, without checks, so null strings or any double are
        /// stored unchanged; the private setters keep them fixed afterwards.
        /// </summary>
        public TradingDayInfo(string exchangeId, string openDay, string perOpenDay, double exchangeRate)
        {
            ExchangeId = exchangeId;
            OpenDay = openDay;
            PerOpenDay = perOpenDay;
            ExchangeRate = exchangeRate;
        }
    }

    /// <summary>
    /// Declared without an access modifier, so it is internal to this assembly, unlike the two
    /// public classes beside it.
    /// </summary>
    class FinancingInfo
    {
        public long FinancingId
        {
            get;
            set;
        }

        public string MemberId
        {
            get;
            set;
        }

        public string CurId
        {
            get;
            set;
        }

        public long Amount
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        }

        public long OperatorId
        {
            get;
            set;
        }

        public string Remark
        {
            get;
            set;
        }
    }

    public class FinancingAllotInfo
    {
        public string MemberID
        {
            get;
            set;
        }

        public long Rate
        {
            get;
            set;
        }

        public long AllotAmountAvlb
        {
            get;
            set;
        }

        public long AllotAmount
        {
            get;
            set;
        }

        public string FinancingType
        {
            get;
            set;
        }
    }
}
