namespace Common.Mobile.Forms.Base
{
    /// <summary>
    /// A page model shown by a tabbed page, whose tabs are the pages of its child page models.
    /// </summary>
    public interface ITabbedPageModel
    {
    }
}
