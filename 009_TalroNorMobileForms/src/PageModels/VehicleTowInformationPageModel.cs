using Prirotix.Mobile.Forms.PageModels;
using Prirotix.Mobile.Forms.EventArguments;
using Prirotix.Mobile.Core.Configuration;
using Prirotix.Mobile.Forms.Rendering.FFImageLoading.Helpers;
using Common.Mobile.Core;
using Common.Mobile.Resources;
using Xamarin.Forms;
using TalroNor.Mobile.Common.DependencyServices;
using TalroNor.Mobile.Core.DependencyServices;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Resources;
using TalroNor.Mobile.Models;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.Models.FillUps;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class VehicleTowInformationPageModel : TalroNorBasePageModel
    {
        /// <summary>
        /// Casts the previous page model, so this tab must be opened from a VehicleTabbedPageModel;
        /// any other previous page model makes this getter throw an invalid cast.
        /// </summary>
        public VehicleTabbedPageModel Parent { get { return (VehicleTabbedPageModel)PreviousPageModel; } }
    }
}
