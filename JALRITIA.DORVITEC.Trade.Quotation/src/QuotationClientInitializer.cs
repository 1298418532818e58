/*
 * Waits until a quotation client holds a quote for every contract in a classification list, then
 * ranks the list and passes everything to a callback at most once. The constructor subscribes to
 * QuotationChanged and records in less the keys the client does not have yet. Each event removes
 * its key, and the event that empties less, or the constructor itself if nothing was missing,
 * calls Fire. Fire unsubscribes, picks for each goods the contract with the largest Position, and
 * sorts the contracts by that contract's Position times LastClose, largest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    class QuotationClientInitializer
    {
        /// <summary>
        /// 根据行情初始化状态的回调函数
        /// </summary>
        private TestCallback callback;
        /// <summary>
        /// 行情分类表id
        /// </summary>
        private int id;
        /// <summary>
        /// 行情分类表名称
        /// </summary>
        private string exchangeName;
        /// <summary>
        /// 已经连接行情主机的客户端
        /// </summary>
        private QuotationClient client;
        /// <summary>
        /// 券商下单合约
        /// </summary>
        private Dictionary<string, bool> dicBrokerContract;
        /// <summary>
        /// 行情合约商品信息
        /// </summary>
        private Dictionary<string, GoodsInfo> dicQuoContractGoodsInfo;
        /// <summary>
        /// 此行情合约分类表内的合约分类
        /// </summary>
        private List<ContractClassify> ccs;
        /// <summary>
        /// 初始化还不曾收到的行情table，键为交易所id与合约id以"\0"拼接的字符串
        /// </summary>
        private Dictionary<string, object> less = new Dictionary<string, object>();

        public QuotationClientInitializer(TestCallback callback, int id, string exchangeName, QuotationClient client, Dictionary<string, bool> dicBrokerContract, Dictionary<string, GoodsInfo> dicQuoContractGoodsInfo, List<ContractClassify> ccs)
        {
            this.callback = callback;
            this.id = id;
            this.exchangeName = exchangeName;
            this.client = client;
            this.dicBrokerContract = dicBrokerContract;
            this.dicQuoContractGoodsInfo = dicQuoContractGoodsInfo;
            this.ccs = ccs;
            client.QuotationChanged += Client_QuotationChanged;
            // Holding the lock while filling less keeps event handlers from testing an unfinished
            // table; duplicate contracts collapse to a single key.
            lock (this)
            {
                foreach (var cc in ccs)
                {
                    if (client[cc.ExchangeId, cc.ContractId] == null)
                        less[cc.ExchangeId + "\0" + cc.ContractId] = null;
                }
                if (less.Count == 0)
                    Fire();
            }
        }
        /// <summary>
        /// 行情改变
        /// </summary>
        private void Client_QuotationChanged(object sender, DataEventArgs<QuotationInfo> e)
        {
            bool fire = false;
            lock (this)
            {
                // Remove returns true only for a key that is still missing, so Fire starts once,
                // when the last missing quote arrives.
                fire = less.Remove(e.Data.ExchangeId + "\0" + e.Data.ContractId) && less.Count == 0;
            }
            if (fire)
                Fire();
        }
        private void Fire()
        {
            // Unsubscribing first stops further events from reaching this object after the
            // callback.
            client.QuotationChanged -= Client_QuotationChanged;
            Dictionary<string, ContractInfo> dicGoodsQuoContracts = new Dictionary<string, ContractInfo>();
            Dictionary<string, long[]> tmpPositions = new Dictionary<string, long[]>();
            foreach (ContractClassify cc in ccs)
            {
                QuotationInfo info = client[cc.ExchangeId, cc.ContractId];
                if (info != null)
                {
                    long[] ps;
                    // A goods entry is set when none exists yet or when this contract's Position
                    // is larger. For example, contracts with Position 300 and then 500 end with
                    // the 500 one, and an equal Position keeps the first.
                    if (tmpPositions.TryGetValue(cc.GoodsId, out ps) && info.Position > ps[0] || !tmpPositions.TryGetValue(cc.GoodsId, out ps))
                    {
                        tmpPositions[cc.GoodsId] = new long[] { info.Position, info.LastClose };
                        dicGoodsQuoContracts[cc.GoodsId] = new ContractInfo() { ExchangeId = cc.ExchangeId, ContractId = cc.ContractId };
                    }
                }
            }
            // Contracts whose goods have no chosen quote sort last, and the rest sort by Position
            // times LastClose, largest first. For example, 300×40=12000 ranks before 500×20=10000.
            // List.Sort is not stable, so equal products keep no set order.
            ccs.Sort(delegate(ContractClassify a, ContractClassify b)
            {
                long[] pa;
                tmpPositions.TryGetValue(a.GoodsId, out pa);
                long[] pb;
                tmpPositions.TryGetValue(b.GoodsId, out pb);

                if (pa == null && pb == null)
                    return 0;
                if (pa == null)
                    return 1;
                if (pb == null)
                    return -1;

                //按持仓金额大小排序
                if (pa[0] * pa[1] > pb[0] * pb[1])
                    return -1;

                if (pa[0] * pa[1] < pb[0] * pb[1])
                    return 1;

                return 0;
            });
            // ccs is sorted in place, so the caller's list is reordered as well; the final true
            // becomes the callback's last argument.
            callback(id, exchangeName, client, dicBrokerContract, dicQuoContractGoodsInfo, dicGoodsQuoContracts, ccs.ToArray(), true);
        }
    }
}
