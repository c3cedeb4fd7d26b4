/*
 * Declares cache reads and writes of printer settings by group, logo retrieval and loading.
 */
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Models;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IPrinterSettingsData
    {
        PrinterSettings GetPrinterSettingsByGroupIdCache(int? groupId);
        PrintLogoModel GetPrintLogoModelFromCache();
        /// <summary>
        /// Save returns a nullable int, while update returns a plain int.
        /// </summary>
        int? SavePrinterSettingsCache(PrinterSettings printerSettings);
        int UpdatePrinterSettingsCache(PrinterSettings printerSettings);
        PrinterSettings SaveUpdatePrinterSettings(PrinterSettings printerSettings, int groupId);
        Task LoadPrinterSettingData();
    }
}
