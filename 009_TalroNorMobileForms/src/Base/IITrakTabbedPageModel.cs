using Common.Mobile.Forms.Base;

namespace TalroNor.Mobile.Forms.Base
{
    /// <summary>
    /// Tabbed page model whose tabs edit a report that may have a temporary file.
    /// </summary>
    public interface IITrakTabbedPageModel : ITabbedPageModel
    {
        /// <summary>
        /// Removes the temporary Report File (if it exists)
        /// </summary>
        void RemoveTemporaryRecord();
    }
}
