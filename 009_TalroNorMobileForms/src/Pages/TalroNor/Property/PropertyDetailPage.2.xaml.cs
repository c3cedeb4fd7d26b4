using System.Diagnostics.CodeAnalysis;

using TELRETIA.Mobile.Core.Common.Extension.Plugin.Media;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Portable.Common.Constant;
using TELRETIA.Portable.Common.Helper;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Property
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class PropertyDetailPage : BasePage
    {
    }
}
