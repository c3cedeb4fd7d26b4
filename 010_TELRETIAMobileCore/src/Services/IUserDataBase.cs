/*
 * Extends IBaseData with a user's name, full name and an image loaded asynchronously.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TELRETIA.Mobile.Core.Services
{
    public interface IUserDataBase : Bases.IBaseData
    {
        string GetUserName();
        string GetUserFullName();
        Task<ImageSource> GetUserImageAsync();
    }
}
