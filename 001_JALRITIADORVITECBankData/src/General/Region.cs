using System.Collections.Generic;
using System.Xml.Serialization;
using JALRITIA.Utils;
using System.Text;

namespace JALRITIA.DORVITEC.Bank.Data.General
{
    /// <summary>
    /// 行政区域
    /// </summary>
    public partial class Region
    {
        private static readonly Dictionary<string, Region> regions;

        /// <summary>
        /// 区域的唯一ID
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// 区域名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 上级区域
        /// </summary>
        public Region Parent { get; private set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Prepends this region's name and then recurses to the parent, so ancestors end up in
        /// front: for a city under a province under a country, the result reads country, province,
        /// city, with no separator between names.
        /// </summary>
        private StringBuilder ToFullName(StringBuilder sb)
        {
            sb.Insert(0, Name);
            if ( Parent != null ) {
                Parent.ToFullName(sb);
            }
            return sb;
        }

        /// <summary>
        /// 返回区域的全名。
        /// </summary>
        public string ToFullName()
        {
            // A region with no parent yields just its own name.
            return ToFullName(new StringBuilder()).ToString();
        }
    }
}
