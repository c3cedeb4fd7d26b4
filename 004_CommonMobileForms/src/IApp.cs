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
    }
}
