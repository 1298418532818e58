/*
 * Verb names whose ToString text becomes HttpWebRequest.Method in Execute.
 */
namespace JALRITIA.DORVITEC.Trade.Http
{
    public enum HttpMethod
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
