/*
 * Carries what a successful login returns: the ticket, the operator id, and the gateway address
 * and port, all fixed at construction by code in this assembly.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 登录成功返回信息
    /// </summary>
    public class LoginResponse
    {
        /// <summary>
        /// 凭据
        /// </summary>
        public string Ticket { get; private set; }

        /// <summary>
        /// 操作员号
        /// </summary>
        public Int64 OperatorId { get; private set; }

        /// <summary>
        /// 商品交易系统网关地址
        /// </summary>
        public string GatewayIp { get; private set; }

        /// <summary>
        /// 商品交易系统端口
        /// </summary>
        public int GatewayPort { get; private set; }

        /// <summary>
        /// Stores the values unchanged; the port is an int and is not range-checked.
        /// </summary>
        internal LoginResponse(string ticket, Int64 operatorId, string gatewayIp, int gatewayPort)
        {
            Ticket = ticket;
            OperatorId = operatorId;
            GatewayIp = gatewayIp;
            GatewayPort = gatewayPort;
        }
    }
}
