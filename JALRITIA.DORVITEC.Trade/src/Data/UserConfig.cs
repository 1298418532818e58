/*
 * Holds a client's connection and login settings, its display language and, for the management
 * side, a lookup of operator names by id. Setting Language calls the overridable OnLanguageChanged
 * hook and then raises LanguageChanged. The constructor does this once, using the thread's UI
 * culture. Operator data is loaded incrementally by InitOperators and read by GetUserId, both
 * under locker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using PRINETOR;
using JALRITIA.DORVITEC.Trade;

namespace JALRITIA.DORVITEC.Trade.Data
{
    public class UserConfig
    {
        protected JALRITIA.Logs.Logger logger;
        /// <summary>
        /// Static fields initialise in textual order, so HOME is set before ImagesReader uses it to
        /// locate images.ss when the type is first initialised.
        /// </summary>
        public static readonly string HOME = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly ImagesReader ImagesReader = ImagesReader.NewInstance(HOME + "images.ss");

        public IPAddress AuthIP { get; internal set; }

        public int AuthPort { get; internal set; }

        public IPAddress IP { get; internal set; }

        public int Port { get; internal set; }

        public string RoutingAddress { get; internal set; }

        public string Ticket { get; internal set; }

        /// <summary>
        /// 管理端专用
        /// </summary>
        public long OperatorId { get; internal set; }

        public string UserId { get; internal set; }

        public string Password { get; internal set; }

        /// <summary>
        /// 服务器连接时，客户端的版本标识
        /// </summary>
        public string ClientVersion { get; internal set; }

        public UserConfig()
        {
            logger = JALRITIA.Logs.LoggerManager.GetLogger(this.GetType());
            // Goes through the Language setter, so a derived class's OnLanguageChanged override
            // runs here, before the derived constructor body has run.
            Language = Language.From(Thread.CurrentThread.CurrentUICulture, Language.en_US);
        }

        public event EventHandler<LanguageArgs> LanguageChanged;

        private Language language;

        public Language Language
        {
            get { return language; }
            set
            {
                // Captures the old and new values before overwriting; the hook and event run even
                // when the value is unchanged, and the event passes null as sender.
                LanguageArgs e = new LanguageArgs( language, value);
                language = value;
                OnLanguageChanged(e);

                if (LanguageChanged != null)
                    LanguageChanged(null, e);
            }
        }

        protected virtual void OnLanguageChanged(LanguageArgs e)
        {
        }


        #region 管理端

        private object locker = new object();

        #region 管理端用户

        /// <summary>
        /// 管理端增量设置操作员信息
        /// </summary>
        private Dictionary<long, OperatorInfo> dicOperators { get; set; }

        public void InitOperators(List<OperatorInfo> infos)
        {
            // Null or empty input leaves existing data untouched; otherwise entries are added or
            // replaced by OperatorId and none are removed, so repeated calls accumulate.
            if (infos == null || infos.Count <= 0)
                return;
            lock (locker)
            {
                // Created on the first non-empty call.
                if (dicOperators == null)
                    dicOperators = new Dictionary<long, OperatorInfo>();
                for (int i = 0; i < infos.Count; i++)
                {
                    OperatorInfo oInfo = infos[i];
                    dicOperators[oInfo.OperatorId] = oInfo;
                }
            }
        }

        /// <summary>
        /// 获取管理端操作员名称
        /// </summary>
        /// <param name="operatorId">操作员编码</param>
        /// <returns></returns>
        public string GetUserId(long operatorId)
        {
            string userId = string.Empty;
            lock (locker)
            {
                if (dicOperators != null && dicOperators.ContainsKey(operatorId))
                    userId = dicOperators[operatorId].OperatorName;
            }
            // Falls back to the id's digits when the operator is unknown or has an empty name;
            // unknown id 1007 gives "1007".
            if (string.IsNullOrEmpty(userId))
                userId = operatorId.ToString();
            return userId;
        }

        public string GetUserId(long? operatorId)
        {
            // A missing id yields null rather than the fallback text.
            return operatorId.HasValue ? GetUserId(operatorId.Value) : null;
        }
        #endregion

        #endregion

    }
}
