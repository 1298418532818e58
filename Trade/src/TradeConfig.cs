/*
 * Reads the trade settings file under UserConfig.HOME into a Config returned as ITradeConfig.
 * Comma-separated values become string lists, and the trade mode is cast from an integer. The
 * delivery URL is redirected through AddressExtendConfig when an entry exists for the pair of the
 * auth endpoint and the URL's own endpoint. AddressExtendConfig is loaded before that lookup.
 */
using System;
using System.Net;
using System.Collections.Generic;
using JALRITIA;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 交易配置
    /// </summary>
    static class TradeConfig
    {
        const string FILE_NAME = "TradeConfig";

        /// <summary>
        /// 交割申报的URL
        /// </summary>
        const string DELIVERY_DECLARE_URL = "DeliveryDeclareURL";

        /// <summary>
        /// 交易模式
        /// </summary>
        const string TRADE_MODE = "TradeMode";

        /// <summary>
        /// 隐藏的商品列表"BASE,FINANCIAL"
        /// </summary>
        const string GOODS_HIDE = "GoodsHide";

        /// <summary>
        /// 商品排序规则"XAU/USD:2018365,XAG/USD:0989468"
        /// </summary>
        const string QUO_GOODS_ORDER = "QuoGoodsOrder";

        /// <summary>
        /// 跨市场行情URL
        /// </summary>
        const string EXCHANGE_MULTI_URL = "ExchangeMultiUrl";

        /// <summary>
        /// 载入交易设置文件
        /// </summary>
        /// <param name="authIpp">IPEndPoint</param>
        /// <returns>交易配置</returns>
        public static ITradeConfig Load(IPEndPoint authIpp)
        {
                        if (!AddressExtendConfig.IsLoad)
                AddressExtendConfig.Load();
               
        
               Config config = new Config();
            try
            {
                ConfigurationLoader.LoadConfig(UserConfig.HOME + FILE_NAME, p =>
                {
                    config.DeliveryDeclareURL = p[DELIVERY_DECLARE_URL];
                    // The value must be an integer. A non-numeric value throws and ends in the
                    // catch, while any integer is cast even if TradeMode has no member for it.
                    config.TradeMode = (TradeMode)int.Parse(p[TRADE_MODE]);
                    // Each list is created before it is filled, so an empty value yields an empty
                    // list rather than null.
                    config.GoodsHide = new List<string>();
                    if (!string.IsNullOrEmpty(p[GOODS_HIDE]))
                    {
                        // Entries are not trimmed, so "BASE, FINANCIAL" stores " FINANCIAL" with
                        // its leading space.
                        string[] hideStr = p[GOODS_HIDE].Split(',');
                        if (hideStr != null && hideStr.Length != 0)
                        {
                            for (int i = 0; i < hideStr.Length; i++)
                                config.GoodsHide.Add(hideStr[i]);
                        }
                    }
                    config.QuoGoodsOrder = new List<string>();
                    if (!string.IsNullOrEmpty(p[QUO_GOODS_ORDER]))
                    {
                        // Each entry is kept whole: "XAU/USD:2018365" stays one string, and the
                        // part after ':' is not split off here.
                        string[] quoOrderStr = p[QUO_GOODS_ORDER].Split(',');
                        if (quoOrderStr != null && quoOrderStr.Length != 0)
                        {
                            for (int i = 0; i < quoOrderStr.Length; i++)
                                config.QuoGoodsOrder.Add(quoOrderStr[i]);
                        }
                    }
                    config.ExchangeMultiUrl = p[EXCHANGE_MULTI_URL];
                });

                
                // When GetAddressFromUrl cannot parse the URL it gives null, the lookup is
                // skipped, and DeliveryDeclareURL stays as read.
                IPEndPoint addr = ToolsMethod.GetAddressFromUrl(config.DeliveryDeclareURL);

                var list = null == addr ? null : AddressExtendConfig.GetExtendAddress(string.Format("{0}:{1} {2}:{3}", authIpp.Address.ToString(), authIpp.Port.ToString(), addr.Address.ToString(), addr.Port.ToString()));
                // Every occurrence of the original "ip:port" in the URL is replaced by the first
                // extended endpoint; the list's other endpoints are not used.
                if (null != list && list.Count>0)
                    config.DeliveryDeclareURL = config.DeliveryDeclareURL.Replace(string.Format("{0}:{1}", addr.Address.ToString(), addr.Port.ToString()),
                        string.Format("{0}:{1}", list[0].Address.ToString(), list[0].Port.ToString()));

            }
            catch
            {
                // Any failure, from a missing file to a bad trade mode, surfaces only as this
                // message.
                throw new Exception("read TradeConfig False!");
            }
            return config;
        }

        /// <summary>
        /// 交易配置类
        /// </summary>
        class Config : ITradeConfig
        {
            /// <summary>
            /// 交割地址
            /// </summary>
            public string DeliveryDeclareURL
            {
                get;
                set;
            }

            /// <summary>
            /// 交易模式
            /// </summary>
            public TradeMode TradeMode
            {
                get;
                set;
            }

            /// <summary>
            /// 隐藏列表
            /// </summary>
            public List<string> GoodsHide { get; set; }

            /// <summary>
            /// 商品排序规则
            /// </summary>
            public List<string> QuoGoodsOrder { get; set; }

            /// <summary>
            /// 扩展行情地址
            /// </summary>
            public string ExchangeMultiUrl { get; set; }

        }
    }
}
