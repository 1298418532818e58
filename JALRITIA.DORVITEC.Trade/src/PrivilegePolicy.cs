using System;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 权限策略
    /// </summary>
    public class PrivilegePolicy
    {
        /// <summary>
        /// 权限策略编号
        /// </summary>
        public long Id { get; private set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 权限策略种类
        /// </summary>
        public PrivilegeType Type { get; private set; }

        /// <summary>
        /// 权限号参考
        /// </summary>
        public long RefId { get; private set; }

        /// <summary>
        /// Policies are identified by Id, which GroupTactics.PrivilegeId refers to. RefId is a long
        /// here but a string on GroupTactics.
        /// </summary>
        internal PrivilegePolicy(long id, string name, PrivilegeType type, long refId)
        {
            Id = id;
            Name = name;
            Type = type;
            RefId = refId;
        }
    }
}
