/*
 * Shortens a long URL by posting JSON to a web endpoint whose address comes from a resource
 * template and the API key. SetupConfig must run first to supply the key and short-link domain.
 * Each ToShortenURLAsync call then checks the URL and settings, builds a long dynamic link from
 * another template, serializes the request with DataContractJsonSerializer, posts it over
 * HttpWebRequest and deserializes the reply into UrlShortenerInfo. Subclasses can replace the
 * templates and settings through the virtual getters.
 */
using TELRETIA.Common.Core;
using TELRETIA.Common.Extensions;
using TELRETIA.Common.Utilities.Google.Api.Firebase.Entity;
using TELRETIA.Common.Utilities.Google.Api.Firebase.Exceptions;
using TELRETIA.Portable.Common.Utilities.Google.Api.Firebase.Resources;
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;

namespace TELRETIA.Common.Utilities.Google.Api.Firebase
{
    public class GoogleFirebaseDynamicLink : DisposableCoreBase, IGoogleFirebaseDynamicLink
    {
        #region Fields

        /// <summary>
        /// Holds the last link built by GetFirebsaseDynamicLinkUrl; Dispose clears it.
        /// </summary>
        string _firebsaseDynamicLinkUrl;
        private bool _disposed = false;

        #endregion Fields

        #region Interface Methods

        public async Task<UrlShortenerInfo> ToShortenURLAsync(string longUrl, bool byPassUrlValidation = false)
        {
            // Checks run before any network work, so a bad URL or missing settings fail without a
            // request being sent.
            CheckRequiredConfiguration(longUrl, byPassUrlValidation);

            var post = SerializeRequestJson(null, longUrl);

            return await PostFireBaseAsync(post);
        }


        public async Task<UrlShortenerInfo> ToShortenURLAsync(FirebaseRequestInfo firebaseRequestInfo, bool byPassUrlValidation = false)
        {
            // A null firebaseRequestInfo throws NullReferenceException here, and its Suffix must
            // be set because SerializeRequestJson writes Suffix.Option.
            CheckRequiredConfiguration(firebaseRequestInfo.LongUrl, byPassUrlValidation);

            // The caller's object is modified: LongDynamicLink and Suffix.Option are overwritten
            // before serialization.
            var post = SerializeRequestJson(firebaseRequestInfo, null);

            return await PostFireBaseAsync(post);
        }

        /// <summary>
        /// Copies the key and domain out of configInfo, so later edits to that object are not seen;
        /// a null argument throws NullReferenceException.
        /// </summary>
        public void SetupConfig(FirebaseConfigInfo configInfo)
        {
            FirebaseConfigInfo = configInfo;
            ApiKey = configInfo.ApiKey;
            FireBaseShortLink = configInfo.FireBaseShortLink;
        } 

        #endregion Interface Methods

        #region Methods

        protected string SerializeRequestJson(FirebaseRequestInfo firebaseRequestInfo, string longUrl)
        {
            string json = null;

            if (firebaseRequestInfo == null)
            {
                // Without a caller object, a fresh request and suffix come from
                // WeakFactory.OnWeak, and the option sent is whatever FirebaseSuffixOption the new
                // SuffixInfo holds.
                firebaseRequestInfo = WeakFactory.OnWeak<FirebaseRequestInfo>();
                // The URL is escaped first so that it fits into the template as a single value.
                firebaseRequestInfo.LongDynamicLink = GetFirebsaseDynamicLinkUrl(EscapeDataUrl(longUrl));
                firebaseRequestInfo.Suffix = WeakFactory.OnWeak<SuffixInfo>();

                firebaseRequestInfo.Suffix.Option = firebaseRequestInfo.Suffix.FirebaseSuffixOption.ToString().ToUpper();

            }
            else
            {
                firebaseRequestInfo.LongDynamicLink = GetFirebsaseDynamicLinkUrl(EscapeDataUrl(firebaseRequestInfo.LongUrl));
                firebaseRequestInfo.Suffix.Option = firebaseRequestInfo.Suffix.FirebaseSuffixOption.ToString().ToUpper();
            }

            using (MemoryStream stream = new MemoryStream())
            {
                var serializer =
                    new DataContractJsonSerializer(typeof(FirebaseRequestInfo));

                serializer.WriteObject(stream, firebaseRequestInfo);

                // WriteObject leaves the position at the end, and reading from there would return
                // an empty string.
                stream.Position = 0;

                using (StreamReader sr = new StreamReader(stream))
                {
                    json = sr.ReadToEnd();
                }
            }

            return json;
        }

        protected string FactoryGoogleShortenerUrl()
        {
            // ApiKey fills the template's first placeholder.
            return String.Format(GetCanonicalGoogleFirebaseUrlShortener(), ApiKey);
        }

        protected string EscapeDataUrl(string url)
        {
            // Percent-encodes reserved characters such as ':', '/', '?' and '&', and spaces, so "a
            // b" becomes "a%20b".
            return Uri.EscapeDataString(url);
        }

        protected virtual string GetFirebsaseDynamicLinkUrl(string escapedLongUrl)
        {
            // FireBaseShortLink fills placeholder {0} of the resource template and the escaped
            // long URL fills {1}.
            _firebsaseDynamicLinkUrl = String.Format(
                ResourceCanonical.CanonicalGoogleFirebsaseDynamicLinkUrl,
                FireBaseShortLink, 
                escapedLongUrl);

            return _firebsaseDynamicLinkUrl;
        }

        async Task<UrlShortenerInfo> PostFireBaseAsync(string post)
        {
            var serverResponse = default(UrlShortenerInfo);

            // The URL is built for each request, so it uses the ApiKey from the latest
            // SetupConfig.
            var request = (HttpWebRequest)WebRequest.Create(FactoryGoogleShortenerUrl());

            try
            {
                request.Method = "POST";
                request.ContentType = "application/json";

                using (var requestStream = await request.GetRequestStreamAsync())
                {
                    // The body is the UTF-8 bytes of the JSON text.
                    byte[] buffer = new UTF8Encoding().GetBytes(post.ToCharArray());
                    requestStream.Write(buffer, 0, buffer.Length);
                }


                // HttpWebRequest raises WebException for error status codes, so only a successful
                // reply reaches deserialization.
                using (var webResponse = (HttpWebResponse)await request.GetResponseAsync())
                {
                    using (var stream = webResponse.GetResponseStream())
                    {
                        using (var sr = new StreamReader(stream))
                        {
                            // The reply text is put back into a stream for the serializer; the as
                            // cast leaves serverResponse null if the result is not a
                            // UrlShortenerInfo.
                            using (var objStreamResponse = new MemoryStream(Encoding.UTF8.GetBytes(sr.ReadToEnd())))
                            {
                                var obj =
                                    new DataContractJsonSerializer(typeof(UrlShortenerInfo));

                                serverResponse = obj.ReadObject(objStreamResponse) as UrlShortenerInfo;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures reach the caller; nothing is swallowed or retried.
                throw ex;
            }

            return serverResponse;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// The private setters mean only SetupConfig assigns these, though subclasses can override
        /// the getters.
        /// </summary>
        protected virtual string FireBaseShortLink { get; private set; }
        protected virtual string ApiKey { get; private set; }
        protected virtual FirebaseConfigInfo FirebaseConfigInfo { get; private set; }

        #endregion Properties

        #region Overridable Methods
        /// <summary>
        /// Virtual, so a subclass can supply another shortener endpoint template.
        /// </summary>
        protected virtual string GetCanonicalGoogleFirebaseUrlShortener()
        {
            return ResourceCanonical.CanonicalGoogleUrlShortener;
        }

        void CheckRequiredConfiguration(string url, bool byPassUrlValidation = false)
        {
            // IsValidURL runs before the flag is read, so a null URL throws ArgumentNullException
            // from Regex even when bypassing; otherwise an invalid URL passes only with
            // byPassUrlValidation set.
            if (!url.IsValidURL() && !byPassUrlValidation)
            {
                throw WeakFactory.OnWeak<FirebaseParametersException>($"url:{url}");
            }

            // The key and domain are required on every call, so calling before SetupConfig fails
            // here.
            if (String.IsNullOrEmpty(this.ApiKey))
            {
                throw WeakFactory.OnWeak<FirebaseParametersException>($"ApiKey");
            }

            if (String.IsNullOrEmpty(this.FireBaseShortLink))
            {
                throw WeakFactory.OnWeak<FirebaseParametersException>($"FireBaseShortLink");
            }


            if (FirebaseConfigInfo == null &&
                    String.IsNullOrEmpty(FireBaseShortLink) &&
                        String.IsNullOrEmpty(ApiKey))
            {
                throw WeakFactory.OnWeak<FirebaseParametersException>($"FirebaseConfigInfo");
            }

        }

        #endregion Overridable Methods

        #region IDisposable Support

        /// <summary>
        /// Only the disposing path clears state, and a repeat call returns before reaching
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Prevent multiple calls.
                if (_disposed == true)
                    return;

                // dispose-only, i.e. non-finalizable logic
                _disposed = true;
                _firebsaseDynamicLinkUrl = null;
            }

            // clean-up logic
            base.Dispose(disposing);
        }
        #endregion IDisposable Support

    }
}
