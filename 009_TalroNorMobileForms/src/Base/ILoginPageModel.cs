/*
 * Page-model contract exposing the user data service as a read-only property.
 */
using TELRETIA.Mobile.Core.Services;

namespace TalroNor.Mobile.Forms.Base
{
    public interface ILoginPageModel
    {
        IUserDataBase UserData { get; }
    }
}
