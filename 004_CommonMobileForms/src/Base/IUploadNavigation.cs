using System.Threading.Tasks;

namespace Common.Mobile.Forms.Base
{
    /// <summary>
    /// Opens the list of pending uploads.
    /// </summary>
    public interface IUploadNavigation
    {
        Task GoToUploads();
    }
}
