/*
 * Saves pending advance orders to plain-text files, one file for each user and exchange, and reads
 * them back. AdvanceOrder turns each order into a single line of ten fields joined by NUL
 * characters and parses that line back. AdvanceOrderData builds the file path, reads and appends
 * lines, and can overwrite a file or delete it. Append, Load and Write share one static lock;
 * Clear does not take it. Callers that rewrite a file call Clear for each affected exchange first,
 * then Write, because Write only touches exchanges that still appear in the array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// One pending order; each property is set only by the constructor, so an instance does not
    /// change once built.
    /// </summary>
    public class AdvanceOrder
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeId
        {
            get;
            private set;
        }

        /// <summary>
        /// 登记合同代码
        /// </summary>
        public string ContractId
        {
            get;
            private set;
        }

        /// <summary>
        /// 客户代码
        /// </summary>
        public string ClientId
        {
            get;
            private set;
        }

        /// <summary>
        /// 买卖方向标志
        /// </summary>
        public bool BuyDirection
        {
            get;
            private set;
        }

        /// <summary>
        /// 下单方式
        /// </summary>
        public OffsetFlag OffsetFlag
        {
            get;
            private set;
        }

        /// <summary>
        /// 订单方式
        /// </summary>
        public OrderType OrderType
        {
            get;
            private set;
        }

        /// <summary>
        /// 订金/仓单方式
        /// </summary>
        public bool DepositWay
        {
            get;
            private set;
        }

        /// <summary>
        /// 委托价
        /// </summary>
        public long OrderPrice
        {
            get;
            private set;
        }

        /// <summary>
        /// 交易数量
        /// </summary>
        public long OrderQtt
        {
            get;
            private set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get;
            private set;
        }

        /// <summary>
        /// Copies each argument into its property without any check, so null ids or negative
        /// amounts are kept as given.
        /// </summary>
        public AdvanceOrder(string exchangeId, string contractId, string clientId, bool buyDirection, OffsetFlag offsetFlag, OrderType orderType, bool depositWay,
            long orderPrice, long orderQtt, DateTime time)
        {
            ExchangeId = exchangeId;
            ContractId = contractId;
            ClientId = clientId;
            BuyDirection = buyDirection;
            OffsetFlag = offsetFlag;
            OrderType = orderType;
            DepositWay = depositWay;
            OrderPrice = orderPrice;
            OrderQtt = orderQtt;
            CreateTime = time;
        }

        public override string ToString()
        {
            // Writes the fields in constructor order with NUL between them: booleans become "1" or
            // "0", the enums become their integer values and the time becomes its Ticks. For
            // example, a buy order on exchange A gives "A\0…\01\0…" with 10 fields in all. Parse
            // depends on this exact order and count.
            return string.Format("{0}\0{1}\0{2}\0{3}\0{4}\0{5}\0{6}\0{7}\0{8}\0{9}", ExchangeId, ContractId, ClientId,
                BuyDirection ? "1" : "0", (int)OffsetFlag, (int)OrderType, DepositWay ? "1" : "0", OrderPrice, OrderQtt, CreateTime.Ticks.ToString());
        }

        public static AdvanceOrder Parse(string str)
        {
            // Splitting on NUL with None keeps empty tokens, so an empty client id still yields
            // ten tokens; a blank or truncated line gives a different count and returns null.
            // Non-numeric tokens in fields 4, 5, 7, 8 or 9 make int.Parse or long.Parse throw.
            var tokens = str.Split(new string[] { "\0" }, StringSplitOptions.None);
            if (tokens.Length == 10)
                return new AdvanceOrder(tokens[0], tokens[1], tokens[2], tokens[3].Equals("1"), (OffsetFlag)int.Parse(tokens[4]),
                    (OrderType)int.Parse(tokens[5]), tokens[6].Equals("1"), long.Parse(tokens[7]), long.Parse(tokens[8]), new DateTime(long.Parse(tokens[9])));
            else
                return null;
        }
    }

    public static class AdvanceOrderData
    {
        /// <summary>
        /// Limit checked by Append against the current number of lines in the exchange file;
        /// because the test is "greater than", a file with 500 lines still accepts one more, while
        /// one with 501 refuses.
        /// </summary>
        public static int MAX_COUNT = 500;

        private const string FILE = "data/{0}/Advance/{1}";

        /// <summary>
        /// Builds HOME + "data/{userId}/Advance/{exchangeId}" and creates the folder and an empty
        /// file when they are missing, so every reader and writer can open the path without
        /// checking first.
        /// </summary>
        private static System.IO.FileInfo Get(string userId, string exchangeId) 
        {
            var file = new System.IO.FileInfo(Data.UserConfig.HOME + string.Format(FILE, userId, exchangeId));
            if (!file.Directory.Exists)
                file.Directory.Create();
            if (!file.Exists)
                file.Create().Close();
            return file;
        }

        /// <summary>
        /// Serializes Load, Append and Write so a read-count-then-append cannot interleave with a
        /// full rewrite of the same file.
        /// </summary>
        private static object locker = new object();

        /// <summary>
        /// 按交易所加载订单到listview列表
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="exchangeId"></param>
        /// <param name="action"></param>
        public static void Load(string userId, string exchangeId, Action<AdvanceOrder> action)
        {
            lock (locker)
            {
                var datas = System.IO.File.ReadAllLines(Get(userId, exchangeId).FullName, Encoding.UTF8);
                // Walks the lines from last to first, so the most recently appended order reaches
                // the callback first.
                for (var i = datas.Length - 1; i >= 0; i--)
                {
                    var order = AdvanceOrder.Parse(datas[i]);
                    // Lines that do not split into ten fields, such as an empty trailing line, are
                    // skipped instead of ending the load.
                    if (order != null)
                        action(order);
                }
            }
        }

        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="order"></param>
        /// <returns>false表示超过预定义预挂牌数量</returns>
        public static bool Append(string userId, AdvanceOrder order)
        {
            lock (locker)
            {
                var file = Get(userId, order.ExchangeId).FullName;
                // Reads the whole file only to count its lines; when it returns false, nothing is
                // written and AppendOne is not raised.
                if (System.IO.File.ReadAllLines(file, Encoding.UTF8).Length > MAX_COUNT)
                    return false;
                System.IO.File.AppendAllText(file, order.ToString() + "\r\n", Encoding.UTF8);
            }
            // Raised after the lock is released, with a null sender, so handlers can call Load or
            // Write without blocking on locker.
            if (AppendOne != null)
                AppendOne(null, new DataEventArgs<AdvanceOrder>(order));
            return true;
        }

        /// <summary>
        /// 交易所预挂牌登加成功后触发, 用于负责窗口通知预挂牌订单增加至lv
        /// </summary>
        public static event EventHandler<DataEventArgs<AdvanceOrder>> AppendOne;

        public static void Clear(string userId, string exchangeId)
        {
            // Get recreates the file before deleting it, so Clear works on a missing file too; the
            // next Get creates a new empty file.
            Get(userId, exchangeId).Delete();
        }

        public static void Write(string userId, AdvanceOrder[] orders)
        {
            lock (locker)
            {
                // Groups the serialized orders by exchange, then overwrites each exchange's file
                // with its group. Exchanges with no order in the array are left as they are, and
                // an empty array writes nothing.
                var dic = new Dictionary<string, List<string>>();
                foreach (var item in orders)
                {
                    List<string> exchangeList;
                    if (!dic.TryGetValue(item.ExchangeId, out exchangeList))
                    {
                        exchangeList = new List<string>();
                        dic[item.ExchangeId] = exchangeList;
                    }
                    exchangeList.Add(item.ToString());
                }
                foreach (var item in dic)
                {
                    System.IO.File.WriteAllLines(Get(userId, item.Key).FullName, item.Value.ToArray(), Encoding.UTF8);
                }
            }
        }
    }
}
