using System;
using System.Text;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 报表请求参数
    /// </summary>
    public static class ReportManagement
    {
        /// <summary>
        /// The x-www-form-urlencoded body of a report request:
        /// "time=yyyyMMddHHmmss&amp;operator=..&amp;member=..&amp;path=..", followed by
        /// "&amp;ext1=.." and "&amp;ext2=.." when those are given. Values are URL-encoded.
        /// </summary>
        /// <param name="time">服务器时间</param>
        /// <param name="operatorId">操作员</param>
        /// <param name="memberId">会员(账户)</param>
        /// <param name="path">报表路径, as "member/yyyy/MM/dd" or "member/yyyy/MM/dd/file"</param>
        public static string GetRepostParam(DateTime time, string operatorId, string memberId, string path, string ext1, string ext2)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("time=").Append(time.ToString("yyyyMMddHHmmss"));
            sb.Append("&operator=").Append(Uri.EscapeDataString(operatorId ?? string.Empty));
            sb.Append("&member=").Append(Uri.EscapeDataString(memberId ?? string.Empty));
            sb.Append("&path=").Append(Uri.EscapeDataString(path ?? string.Empty));
            if (!string.IsNullOrEmpty(ext1)) sb.Append("&ext1=").Append(Uri.EscapeDataString(ext1));
            if (!string.IsNullOrEmpty(ext2)) sb.Append("&ext2=").Append(Uri.EscapeDataString(ext2));
            return sb.ToString();
        }
    }
}
