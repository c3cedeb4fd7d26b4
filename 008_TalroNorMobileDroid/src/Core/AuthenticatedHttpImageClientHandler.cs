using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using TELRETIA.Mobile.Core.Services.TalroNor;

namespace TalroNor.Mobile.Droid
{
    /// <summary>
    /// Sends image requests with the signed-in user's session, as the notes web view does: the header
    /// TELRETIA-Mobile-Session holds base64 of "userId;sessionId".
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AuthenticatedHttpImageClientHandler : HttpClientHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var userData = DI.Get<IUserData>();
            var mobileLogin = userData.GetMobileLogin();
            var user = userData.GetUser();
            if (mobileLogin != null && user != null)
            {
                var session = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{user.Id};{mobileLogin.sessionId}"));
                request.Headers.Add("TELRETIA-Mobile-Session", session);
            }

            return base.SendAsync(request, cancellationToken);
        }
    }
}
