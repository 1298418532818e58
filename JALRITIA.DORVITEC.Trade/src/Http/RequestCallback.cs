/*
 * Hook that shapes an HttpWebRequest, such as its headers and body, before Execute sends it.
 */
using Newtonsoft.Json;
using System.Net;

namespace JALRITIA.DORVITEC.Trade.Http
{
    public interface RequestCallback
    {
        void doWithRequest(HttpWebRequest request);
    }
}
