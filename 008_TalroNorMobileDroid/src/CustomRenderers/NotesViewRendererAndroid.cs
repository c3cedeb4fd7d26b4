/*
 * Replaces the Android renderer for every Xamarin.Forms WebView so that pages start with a cleared
 * cache, load images, and keep touch gestures from being taken by scrolling parents. The renderer
 * hooks the native view's Touch event when an element is attached and unhooks it on element change
 * or disposal. Its nested client fetches API requests to the configured server itself, adds a
 * session header built from the stored user and login, and hands the buffered body back to the web
 * view.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Text;
using Android.Content;
using Android.Webkit;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNor.Mobile.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using WebView = Xamarin.Forms.WebView;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(TalroNor.Mobile.Droid.CustomRenderers.NotesViewRendererAndroid))]

namespace TalroNor.Mobile.Droid.CustomRenderers
{
    [ExcludeFromCodeCoverage]
    public class NotesViewRendererAndroid : WebViewRenderer
    {
        public NotesViewRendererAndroid(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            // Unhooking from the previous element keeps the handler from being attached twice when
            // the renderer is reused.
            if (e.OldElement != null)
            {
                Control.Touch -= Control_Touch;
            }
            if (e.NewElement != null)
            {
                // Passing true clears disk-cached files as well as the memory cache.
                Control.ClearCache(true);
                Control.Settings.LoadsImagesAutomatically = true;
                Control.SetWebViewClient(new NotesWebViewClient());
                Control.Touch += Control_Touch;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Control != null)
            {
                Control.Touch -= Control_Touch;
            }
            base.Dispose(disposing);
        }

        private void Control_Touch(object sender, Android.Views.View.TouchEventArgs e)
        {
            switch (e.Event.Action)
            {
                case Android.Views.MotionEventActions.Down:
                    // On Down, the parent is asked not to intercept, so the web view receives the
                    // whole gesture; Up releases that request.
                    Control.Parent.RequestDisallowInterceptTouchEvent(true);
                    break;
                case Android.Views.MotionEventActions.Up:
                    Control.Parent.RequestDisallowInterceptTouchEvent(false);
                    break;
            }
            // Subscribing to Touch marks the event handled by default, so it is forwarded here to
            // keep the web view's own scrolling and taps working.
            Control.OnTouchEvent(e.Event);
        }

        public class NotesWebViewClient : WebViewClient
        {
            /// <summary>
            /// Both services are resolved once, when the client is constructed.
            /// </summary>
            private readonly IUserData _userData = DI.Get<IUserData>();
            private readonly IApplicationSettings _applicationSettings = DI.Get<IApplicationSettings>();

            public NotesWebViewClient() : base()
            {

            }

            [Obsolete("Overrides obsolete member")]
            public override WebResourceResponse ShouldInterceptRequest(Android.Webkit.WebView view, string url)
            {
                // Only absolute URLs containing "/api/" whose host matches the configured server's
                // host, ignoring case, get the session header; all other requests fall through to
                // default loading.
                if (url.Contains("/api/") && Uri.TryCreate(url, UriKind.Absolute, out Uri uri)
                    && Uri.TryCreate(_applicationSettings.TalroNorUrl, UriKind.Absolute, out Uri serverUri)
                    && string.Equals(uri.Host, serverUri.Host, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        var headers = new WebHeaderCollection();
                        headers.Set(HttpRequestHeader.KeepAlive, "true");
                        AddAuthHeader(headers.Set);

                        var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
                        request.Headers = headers;
                        using (var response = request.GetResponse() as HttpWebResponse)
                        {
                            using (Stream responseStream = response.GetResponseStream())
                            {
                                // The body is buffered fully and rewound to the start so the web
                                // view can read it after the response is disposed.
                                MemoryStream ms = new MemoryStream();
                                responseStream.CopyTo(ms);
                                ms.Position = 0;

                                return new WebResourceResponse(
                                    response.ContentType,
                                    response.ContentEncoding,
                                    ms);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including null user or login data, is logged and the
                        // request falls back to default loading without the header.
                        Logger.Log(ex);
                    }
                }
                return base.ShouldInterceptRequest(view, url);
            }

            private void AddAuthHeader(Action<string, string> addHeader)
            {
                var mobileLogin = _userData.GetMobileLogin();
                var user = _userData.GetUser();
                // The value is the Base64 of the UTF-8 text "userId;sessionId", for example
                // "5;abc" for user 5 and session abc.
                var session = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{user.Id};{mobileLogin.sessionId}"));

                addHeader("TELRETIA-Mobile-Session", session);
            }
        }
    }
}
