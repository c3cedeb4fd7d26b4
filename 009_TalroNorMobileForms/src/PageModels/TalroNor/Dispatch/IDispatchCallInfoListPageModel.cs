/*
 * Requires a single method that loads the dispatch call list from a cache.
 */
namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch
{
    public interface IDispatchCallInfoListPageModel
    {
        void LoadDispatchCallListFromCache();
    }
}
