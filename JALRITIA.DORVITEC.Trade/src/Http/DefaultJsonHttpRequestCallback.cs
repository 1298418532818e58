/*
 * Prepares an outgoing request for a JSON exchange. It sets the JSON content type in every case,
 * and when the wrapped object is not null it serializes it as UTF-8 and writes it as the body.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace JALRITIA.DORVITEC.Trade.Http
{
    public class DefaultJsonHttpRequestCallback : RequestCallback
    {
        private Object requestData;

        public DefaultJsonHttpRequestCallback(Object request)
        {
            this.requestData = request;
        }

        void RequestCallback.doWithRequest(HttpWebRequest request)
        {
            request.ContentType = "application/json";
            // GET requests come through with null and must get no body, so the method returns
            // before touching the request stream.
            if (this.requestData == null) return;
            String jsonText = JsonConvert.SerializeObject(this.requestData);
            byte[] postData = Encoding.UTF8.GetBytes(jsonText);
            // ContentLength is set before GetRequestStream, as HttpWebRequest requires the length
            // to be known before the body is written.
            request.ContentLength = postData.Length;
            Stream writer = request.GetRequestStream();
            writer.Write(postData, 0, postData.Length);
            writer.Close();
        }
    }
}
