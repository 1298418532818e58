/*
 * Builds an access token from a ticket, an operator id and the server time. The time is formatted
 * as yyyyMMddHHmmss and joined with the id and the ticket by newlines. That text is signed with
 * HMAC-SHA256 keyed by the ticket, and the signature is Base64-encoded. The token is time, id and
 * signature joined by newlines, then Base64-encoded again from UTF-8, so the ticket itself never
 * appears in it.
 */
using Newtonsoft.Json;
using System;
using System.Security.Cryptography;
using System.Text;

namespace JALRITIA.DORVITEC.Trade.Http
{
    public class SecurityUtil
    {
        public static String BuildToken(String ticket, String opeartorId, DateTime serverTime)
        {
            String timeString = serverTime.ToString("yyyyMMddHHmmss");
            String toSignatureString = timeString + "\n" + opeartorId + "\n" + ticket;
            String hmacsha256 = HmacSha256(toSignatureString, ticket);
            String token = timeString + "\n" + opeartorId + "\n" + hmacsha256;
            token = Convert.ToBase64String(Encoding.UTF8.GetBytes(token));
            return token;
        }

        /// <summary>
        /// The argument named secret is the message being hashed, and key is the HMAC key.
        /// </summary>
        private static String HmacSha256(String secret, String key)
        {
            string signature = string.Empty;
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                byte[] signatureBytes = hmac.ComputeHash(Encoding.UTF8.GetBytes(secret));
                signature = Convert.ToBase64String(signatureBytes);
            }
            return signature;
        }
    }
}
