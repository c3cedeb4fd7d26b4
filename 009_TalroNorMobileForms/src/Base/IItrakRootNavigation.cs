/*
 * Root navigation contract that adds moving to a watched list from subject details.
 */
using Common.Mobile.Forms.Base;
using System.Threading.Tasks;

namespace TalroNor.Mobile.Forms.Base
{
    public interface IItrakRootNavigation : IRootNavigation, IUploadNavigation
    {
        Task GoToWatchedList(object subjectDetails);
    }
}
