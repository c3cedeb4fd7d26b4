/*
 * Contract for a digital-media list page model: group id, read-only flag, and creating, saving and
 * removing media as IBinarySynchronizable items, with saving and removing asynchronous.
 */
using Melberel.DataSync.Core;

namespace TalroNor.Mobile.Forms.PageModels
{
    public interface IDigitalMediaListPageModel
    {
        int GroupId { get; }

        bool IsReadOnly { get; }

        System.Threading.Tasks.Task SaveDigitalMedia(IBinarySynchronizable digitalMedia);

        System.Threading.Tasks.Task RemoveDigitalMedia(IBinarySynchronizable digitalMedia);

        IBinarySynchronizable CreateDigitalMedia();
    }
}
