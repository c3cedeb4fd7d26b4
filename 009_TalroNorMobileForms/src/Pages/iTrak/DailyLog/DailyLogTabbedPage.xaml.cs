using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.CustomPages;
using Xamarin.Forms.Xaml;

namespace TalroNor.Mobile.Forms.Pages.iTrak.DailyLog
{
    /// <summary>
    /// The tabs of a daily log: details, info from, media and incident files.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ExcludeFromCodeCoverage]
    public partial class DailyLogTabbedPage : BindableTabbedPage
    {
        public DailyLogTabbedPage()
        {
            InitializeComponent();
        }
    }
}
