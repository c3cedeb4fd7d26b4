using TELRETIA.Common.Utilities.Google.Api.Firebase.Entity;
using System;
using System.Threading.Tasks;

namespace TELRETIA.Common.Utilities.Google.Api.Firebase
{
    /// <summary>
    /// Implementations are IDisposable, so callers should dispose them when done.
    /// </summary>
    public interface IGoogleFirebaseDynamicLink : IDisposable
    {
        /// <summary>
        /// Must be called with configuration before any shortening call.
        /// </summary>
        void SetupConfig(FirebaseConfigInfo configInfo);

        /// <summary>
        /// Convert a long Dynamic Link URL to a shortened URL, by using google firebase cloud service end point
        /// "https://firebasedynamiclinks.googleapis.com/v1/shortLinks"
        /// </summary>
        /// <remarks>See the <seealso cref="FirebaseRequestInfo"/> to modify the request to meet your use case.</remarks>
        /// <param name="firebaseRequestInfo">The Dynamic link long url request data.</param>
        /// <param name="byPassUrlValidation">Set to true to bypass validation of the url to check
		/// if it contains acronyms for dynamic link validation...this is just url container checking and doesn't even include the url</param>
        /// <returns></returns>
        Task<UrlShortenerInfo> ToShortenURLAsync(FirebaseRequestInfo firebaseRequestInfo, bool byPassUrlValidation=false);
        /// <summary>
        /// This overload takes only a long URL string, with no request object; byPassUrlValidation
        /// defaults to false here as well.
        /// </summary>
        Task<UrlShortenerInfo> ToShortenURLAsync(string longUrl, bool byPassUrlValidation=false);
    }
}
