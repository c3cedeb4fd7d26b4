/*
 * Fills App's partial hook with the root page TalroNor and iTrak share.
 */
using Common.Mobile.Forms.Base;

namespace Melberel.Mobile.Forms
{
    public partial class App
    {
        partial void CreateTalroNorRoot(ref IRootNavigation root)
        {
            root = new TalroNor.Mobile.Forms.Pages.RootContainerPage();
        }
    }
}
