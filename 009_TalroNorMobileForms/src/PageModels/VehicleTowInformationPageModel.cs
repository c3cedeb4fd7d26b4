/*
 * Page model for vehicle tow information that exposes its previous page model as the parent
 * vehicle tabbed page.
 */
using Prirotix.Mobile.Forms.PageModels;
using Common.Mobile.Core;
using Common.Mobile.Resources;
using Xamarin.Forms;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Resources;
using TalroNor.Mobile.Forms.PageModels;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class VehicleTowInformationPageModel : TalroNorBasePageModel
    {
        /// <summary>
        /// A non-null previous page model of another type makes this cast throw.
        /// </summary>
        public VehicleTabbedPageModel Parent { get { return (VehicleTabbedPageModel)PreviousPageModel; } }
    }
}
