/*
 * Delegate that turns a received HttpWebResponse into a result of type T.
 */
using Newtonsoft.Json;
using System.Net;

namespace JALRITIA.DORVITEC.Trade.Http
{
    public delegate T HttpResponseCallback<T>(HttpWebResponse response);
}
