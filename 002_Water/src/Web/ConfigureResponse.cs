/*
 * Prepares an HttpResponse for AJAX replies: UTF-8 JSON that clients and proxies are told not to
 * cache.
 */
using System.Text;

namespace Water.Web
{
    public class ConfigureResponse
    {
        public static void ConfigureAJAXResponse(System.Web.HttpResponse response)
        {
            response.ContentEncoding = System.Text.Encoding.UTF8;
            response.ContentType = "application/json";
            response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
        }
    }
}
