/*
 * Sends one JSON request, either synchronously or with the Begin/End async pattern. The
 * constructor creates the HttpWebRequest, and Sync or Async later writes the serialized body and
 * reads the reply. On the async path, BeginGetRequestStream hands off to DoRequestAsync, which
 * writes the body and hands off to DoGetRespponse. The callback travels as AsyncState and is
 * always called with either a result and null, or default(T) and an exception. Each instance wraps
 * a single HttpWebRequest, so it serves a single request.
 */
using JALRITIA.DORVITEC.Bank.Data;
using System;


using System.IO;
using System.Net;
using System.Text;

namespace JALRITIA.DORVITEC.Trade
{
    class JsonRequest
    {
        /// <summary>
        /// This nested enum is separate from Http.HttpMethod and offers only GET and POST.
        /// </summary>
        public enum HttpMethod
        {
            GET,
            POST
        }

        private HttpWebRequest request;
        private Object data;

        public JsonRequest(String url, HttpMethod method, Object data)
        {
            this.request = WebRequest.Create(url) as HttpWebRequest;
            this.request.Method = method.ToString();
            this.request.ContentType = "application/json";

            this.data = data;
        }

        private T ToObject<T>(WebResponse response)
        {
            using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(sr.ReadToEnd());
            }
        }

        /// <summary>
        /// Blocks until the reply arrives. Errors from the network or from JSON parsing reach the
        /// caller as exceptions.
        /// </summary>
        public T Sync<T>()
        {
            if (this.data != null)
            {
                byte[] postData = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(this.data));
                this.request.ContentLength = postData.Length;
                using (Stream reqStream = this.request.GetRequestStream())
                {
                    reqStream.Write(postData, 0, postData.Length);
                }
            }

            return ToObject<T>(this.request.GetResponse() as HttpWebResponse);
        }

        public IAsyncResult Async<T>(HttpResponseCallback<T> responseCallback)
        {
            // A null callback is replaced with a no-op, so the completion methods can invoke it
            // without checking.
            if (responseCallback == null)
                responseCallback = new HttpResponseCallback<T>((obj, ex) => { });
            // With no body the request goes straight to the response; with a body the request
            // stream is obtained first, and ContentLength must be set before that.
            if (this.data == null)
                return this.request.BeginGetResponse(DoGetRespponse<T>, responseCallback);
            byte[] postData = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(this.data));
            this.request.ContentLength = postData.Length;
            // The serialized bytes are captured by the lambda, and the callback rides along as
            // AsyncState for DoRequestAsync to read.
            return this.request.BeginGetRequestStream(iar => DoRequestAsync<T>(iar, postData), responseCallback);
        }

        private void DoRequestAsync<T>(IAsyncResult iar, byte[] postData)
        {
            // Runs on the thread that completes the request-stream operation, not on the caller's
            // thread.
            HttpResponseCallback<T> responseCallback = iar.AsyncState as HttpResponseCallback<T>;
            try
            {
                using (Stream reqStream = this.request.EndGetRequestStream(iar))
                {
                    reqStream.Write(postData, 0, postData.Length);
                }

                // The same callback is passed on, so DoGetRespponse reports the final result.
                this.request.BeginGetResponse(DoGetRespponse<T>, responseCallback);
            }
            catch (WebException ex)
            {
                responseCallback.Invoke(default(T), ex);
            }
        }

        private void DoGetRespponse<T>(IAsyncResult iar)
        {
            HttpResponseCallback<T> responseCallback = iar.AsyncState as HttpResponseCallback<T>;
            try
            {
                responseCallback.Invoke(ToObject<T>(this.request.EndGetResponse(iar) as HttpWebResponse), null);
            }
            catch (WebException ex)
            {
                responseCallback.Invoke(default(T), ex);
            }
            catch (Newtonsoft.Json.JsonException ex)
            {
                responseCallback.Invoke(default(T), new WebException(ex.Message, ex));
            }
        }
    }
}
