using System.Threading.Tasks;

namespace Common.Mobile.Forms
{
    /// <summary>
    /// The running application as the pages see it.
    /// </summary>
    public interface IApp
    {
        /// <summary>
        /// Called once the first-launch setup has stored a product (and its URL): the app moves to
        /// that product's start.
        /// </summary>
        void SetupCompleted();

        /// <summary>
        /// Completes once the app is back in the foreground.
        /// </summary>
        Task WaitForOnResume();

        /// <summary>
        /// True while the app is in the background.
        /// </summary>
        bool IsAppInBackground { get; }

        /// <summary>
        /// Set while the camera or a file picker has the app in the background, so going back to
        /// it is not handled as the user's return.
        /// </summary>
        bool IsBackgroundForPhotoOrFile { get; set; }
    }
}
