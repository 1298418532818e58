/*
 * Requests a verification-code image with message type "3" and turns the reply into a Bitmap.
 */
using System.Drawing;
using System.IO;
using System.Text;
using JALRITIA.Net;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Login
{
    internal static class VerCode
    {
        public const string MessageType = "3";
        private const string CODE = "1";

        public static Message CreateRequest()
        {
            return Packet.CreateRequestMessage(MessageType, null, null, null, "sampleuser", null);
        }

        /// <summary>
        /// Column "1" of row 0 goes through Coder64. The image is copied into a new Bitmap so the
        /// result stays usable after the stream is disposed.
        /// </summary>
        public static Image ParseRequest(Message message)
        {
            string code = message[0][CODE] as string;
            using (MemoryStream stream = new MemoryStream(Coder64.Decode(Encoding.UTF8.GetBytes(code))))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
