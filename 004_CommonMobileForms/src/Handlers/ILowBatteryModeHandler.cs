using System.Threading.Tasks;

namespace Common.Mobile.Forms.Handlers
{
    /// <summary>
    /// A page model that can ask the user about the low-battery mode (the low-battery
    /// notification's tap opens it).
    /// </summary>
    public interface ILowBatteryModeHandler
    {
        Task ShowLowBatteryPrompt();
    }
}
