/*
 * Root navigation contract adding settings, alert-button setup, dispatch call info and BOLO routes
 * to the shared root and upload navigation.
 */
using Common.Mobile.Forms.Base;
using System.Threading.Tasks;

namespace TalroNor.Mobile.Forms.Base
{
    public interface ITalroNorRootNavigation : IRootNavigation, IUploadNavigation
    {
        Task GoToSettings(string UserLogin = null);

        Task GoToAlertButtonSetup();

        Task GoToDispatchCallInfo(object dispatchCallInfoDetails);

        Task GoToBolo(object boloDetails);
    }
}
