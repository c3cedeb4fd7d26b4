/*
 * Requires one method that takes an HttpRequestMessage and returns an HttpRequestMessage with
 * headers added.
 */
using System.Net.Http;

namespace TalroNor.Mobile.Forms.Util
{
    public interface IHttpHandler
    {
        HttpRequestMessage AddHeaders(HttpRequestMessage request);
    }
}
