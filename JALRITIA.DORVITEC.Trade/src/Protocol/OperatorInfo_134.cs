/*
 * Reads a #134 operator information response into a list of OperatorInfo. Only the first body row
 * is used. Its operators sit in a nested group under key "2", and each row of that group yields
 * one operator id and name.
 */
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Protocol
{
    /// <summary>
    /// #134 OperatorInfo
    /// </summary>
    static class OperatorInfo_134
    {
        /// <summary>
        /// #134 OperatorInfo Response
        /// </summary>
        /// <remarks>
        /// 操作员信息 应答
        /// </remarks>
        public class Response : IPacketParser<List<OperatorInfo>>
        {
            const string MEMBER_ID = "1";
            const string OPERATORS_GROUP = "2";
            const string OPERATOR_ID = "3";
            const string OPERATOR_NAME = "4";

            public Dealer Dealer { get; private set; }
            public Response(Dealer dealer)
            {
                Dealer = dealer;
            }

            public IPacketResult<List<OperatorInfo>> Parse(Net.Message message)
            {
                message.ParseBody();

                // The list starts empty and is never null, so an empty message returns an empty
                // list.
                PacketResult<List<OperatorInfo>> result = new PacketResult<List<OperatorInfo>>(message.MessageType(), new List<OperatorInfo>());
                if (!message.IsEmpty)
                {
                    // Rows after the first are ignored. The group lookup expects the first row to
                    // carry the operators group.
                    Net.DataRow member = message[0];
                    Net.DataGroup group = member.GetGroup(OPERATORS_GROUP);
                    for (int j = 0; j < group.Count; j++)
                    {
                        Net.DataRow item = group[j];
                        // The operator id is read as a long and the name as a string, in that
                        // order.
                        result.Result.Add(new OperatorInfo(
                            item.GetLong(OPERATOR_ID), item.GetString(OPERATOR_NAME)
                            ));
                    }
                }
                return result;
            }

            /// <summary>
            /// Non-generic interface entry that forwards to the typed Parse.
            /// </summary>
            IPacketResult IPacketParser.Parse(Net.Message message)
            {
                return Parse(message);
            }
        }
    }
}
