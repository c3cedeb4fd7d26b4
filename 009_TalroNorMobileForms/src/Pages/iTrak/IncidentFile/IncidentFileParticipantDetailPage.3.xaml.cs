using System.Diagnostics.CodeAnalysis;
using Prirotix.Mobile.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.IncidentFile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class IncidentFileParticipantDetailPage : BasePage
    {
    }
}
