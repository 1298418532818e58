using JALRITIA.Net;

namespace JALRITIA.DORVITEC.Trade.Quotation
{
    /// <summary>
    /// Message 1001 logs in to the quotation host with the wanted depth level; the host then
    /// pushes 1006 quotes. Any reply is ignored by the client.
    /// </summary>
    static class QuotationLogin_1001
    {
        public static class Request
        {
            private const string LEVEL = "1";
            private const string USER_ID = "2";

            public static Message Create(int level, string userId)
            {
                Message message = Packet.CreateRequestMessage("1001", null, null, null, userId, null);
                DataRow row = message.NewRow();
                row.SetInt(LEVEL, level);
                if (!string.IsNullOrEmpty(userId))
                    row.SetString(USER_ID, userId);
                return message;
            }
        }
    }
}
