/*
 * Fixed link between an account group, an exchange and a privilege policy, holding the privilege
 * type, a string reference id and the policy id, all set once by the internal constructor.
 */
using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 账户类型所享有的功能策略
    /// </summary>
    public class GroupTactics
    {
        /// <summary>
        /// 账户类型号
        /// </summary>
        public string GroupId { get; private set; }

        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeId { get; private set; }

        /// <summary>
        /// 权限类型
        /// </summary>
        public GroupPrivilegeType Type { get; private set; }

        /// <summary>
        /// 权限编号参考
        /// </summary>
        public string RefId { get; private set; }

        /// <summary>
        /// 权限策略编号
        /// </summary>
        public Int64 PrivilegeId { get; private set; }

        /// <summary>
        /// Stores the five values as given; nothing here checks that PrivilegeId names an existing
        /// policy.
        /// </summary>
        internal GroupTactics(string groupId, string exchangeId, GroupPrivilegeType type, string refId, Int64 privilegeId)
        {
            GroupId = groupId;
            ExchangeId = exchangeId;
            Type = type;
            RefId = refId;
            PrivilegeId = privilegeId;
        }
    }
}
