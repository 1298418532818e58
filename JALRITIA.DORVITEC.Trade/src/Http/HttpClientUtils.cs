/*
 * Runs one HTTP request synchronously on the calling thread. Execute creates an HttpWebRequest,
 * lets a callback or action shape it, waits for the response and passes it to an extractor.
 * PostForObject and GetForObject plug in the JSON body writer and the JSON reader, so the caller
 * gets a deserialized T. One Execute overload takes interface objects and the other takes
 * delegates, which lets callers such as the contract download handle the raw stream themselves.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;

namespace JALRITIA.DORVITEC.Trade.Http
{
    public static class HttpClientUtils
    {
        public static T PostForObject<T>(String url, Object data)
        {
            ResponseExtractor<T> responseExtractor = new JsonHttpResponseExtractor<T>();
            return Execute<T>(url, HttpMethod.POST, new DefaultJsonHttpRequestCallback(data), responseExtractor);
        }

        public static T GetForObject<T>(String url)
        {
            ResponseExtractor<T> responseExtractor = new JsonHttpResponseExtractor<T>();
            // Passing null makes the callback set only the content type, so no body is sent with
            // the GET.
            return Execute<T>(url, HttpMethod.GET, new DefaultJsonHttpRequestCallback(null), responseExtractor);
        }

        public static T Execute<T>(String url, HttpMethod method, RequestCallback requestCallback, ResponseExtractor<T> responseExtractor)
        {
            HttpWebRequest httpRequest = WebRequest.Create(url) as HttpWebRequest;
            httpRequest.Method = method.ToString();
            requestCallback.doWithRequest(httpRequest);
            // HttpWebRequest.GetResponse throws WebException for error status codes, so these
            // methods return only on success.
            HttpWebResponse httpResponse = httpRequest.GetResponse() as HttpWebResponse;
            return responseExtractor.extractData(httpResponse);
        }

        public static T Execute<T>(String url, HttpMethod method, Action<HttpWebRequest> requestAction, HttpResponseCallback<T> responseExtractor)
        {
            HttpWebRequest httpRequest = WebRequest.Create(url) as HttpWebRequest;
            httpRequest.Method = method.ToString();
            requestAction.Invoke(httpRequest);
            HttpWebResponse httpResponse = httpRequest.GetResponse() as HttpWebResponse;
            return responseExtractor.Invoke(httpResponse);
        }
    }
}
