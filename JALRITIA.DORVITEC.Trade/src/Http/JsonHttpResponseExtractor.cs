/*
 * Reads the whole response body as UTF-8 text and deserializes it into T with Json.NET. This is
 * the extractor PostForObject and GetForObject use.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace JALRITIA.DORVITEC.Trade.Http
{
    public class JsonHttpResponseExtractor<T> : ResponseExtractor<T>
    {
        T ResponseExtractor<T>.extractData(HttpWebResponse response)
        {
            StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            String resultString = reader.ReadToEnd();
            reader.Close();
            return JsonConvert.DeserializeObject<T>(resultString);
        }
    }
}
