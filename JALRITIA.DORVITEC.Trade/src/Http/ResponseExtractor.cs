/*
 * Turns a received HttpWebResponse into a T, which Execute returns unchanged.
 */
using Newtonsoft.Json;
using System.Net;

namespace JALRITIA.DORVITEC.Trade.Http
{
    public interface ResponseExtractor<T>
    {
        T extractData(HttpWebResponse response);
    }
}
