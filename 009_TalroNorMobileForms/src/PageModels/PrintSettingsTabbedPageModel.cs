/*
 * Hosts the print-settings tabs and owns the shared PrinterSettings, its original-text snapshot
 * and the pending logo. Init always builds the group-settings tab. When the ItemType dictionary
 * contains the citation print logo type, Init also waits for the dictionary caches, loads the
 * stored logo and adds a logo tab. Child models edit PrintSettings and LogoToSave. Changes are
 * detected by comparing the header and footer text with the snapshot taken on each PrintSettings
 * assignment, plus a logo flag. Saving writes the text settings through the data service and the
 * cache, then removes or stores the logo. Closing prompts only when something has changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class PrintSettingsTabbedPageModel : TalroNorBasePageModel
    {
        #region Properties / Variables

        private readonly PrinterSettingsData _printSettingsData;
        private readonly IDigitalMediaData _digitalMediaData;

        public IList<Page> TabList
        {
            get => _tabList;
            set
            {
                if (!Equals(_tabList, value))
                {
                    _tabList = value;
                    RaisePropertyChanged("TabList");
                }
            }
        }

        private Page _currentTab;

        public Page CurrentTab
        {
            get => _currentTab;
            set
            {
                _currentTab = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Evaluated on every read, so each use queries the dictionary cache for group -1 again.
        /// </summary>
        public bool HasLogoSupport => DictionaryData.GetDictionariesCache(-1, "ItemType").Any(x => x.Id == (int)TELRETIA.Common.Enums.ItemType.CitationPrintLogo);

        private IList<Page> _tabList = new List<Page>();

        private PrinterSettings _printSettings = new PrinterSettings();

        /// <summary>
        /// Each assignment copies only the header and footer text into the original, so those two
        /// fields are the only ones change detection sees.
        /// </summary>
        public PrinterSettings PrintSettings
        {
            get => _printSettings;
            set
            {
                _printSettings = value;
                _printSettingsOriginal = new PrinterSettings
                {
                    CustomFooterText = value.CustomFooterText,
                    CustomHeaderText = value.CustomHeaderText
                };
            }
        }

        private PrinterSettings _printSettingsOriginal = new PrinterSettings();

        public PrinterSettings PrintSettingsOriginal
        {
            get => _printSettingsOriginal;
        }

        private DigitalMediaManager _logoToSave;
        private bool _hasLogoChanges = false;

        /// <summary>
        /// Any assignment, even of the same value, marks the logo as changed.
        /// </summary>
        public DigitalMediaManager LogoToSave
        {
            get => _logoToSave;
            set
            {
                _logoToSave = value;
                _hasLogoChanges = true;
                RaisePropertyChanged();
            }
        }

        public ICommand SaveCommand { get; private set; }

        #endregion

        #region Constructor

        public PrintSettingsTabbedPageModel(PrinterSettingsData printSettingsData, IDigitalMediaData digitalMediaData)
        {
            _printSettingsData = printSettingsData;
            _digitalMediaData = digitalMediaData;
            CloseCommand = GetTapCommandAsync(ExecuteCloseCommand);
            SaveCommand = GetTapCommand(ExecuteSaveCommand);
        }

        #endregion

        #region Commands

        public async Task Init()
        {
            // The settings tab is always first, so TabList[0] below selects it.
            var tabList = new List<Page>
            {
                ResolvePageModel<PrintSettingsPageModel>(null, this)
            };

            if (HasLogoSupport)
            {
                await WhenCachesComplete(() => TELRETIA.Mobile.Core.Services.TalroNor.DictionaryData.CacheStatus);
                LogoToSave = await _digitalMediaData.GetDigitalMediaManagerForThumbnailByParentIdAsync("-1", -1, (int)TELRETIA.Common.Enums.ItemType.CitationPrintLogo);
                // The flag is reset because the setter just marked a change, and loading the
                // stored logo is not a user edit.
                _hasLogoChanges = false;
                tabList.Add(ResolvePageModel<PrintSettingsLogoPageModel>(null, this));
            }
            
            TabList = tabList;
            CurrentTab = TabList[0];
        }

        public async Task ExecuteCloseCommand()
        {
            // This default means nothing is prompted when there are no changes. Any other sheet
            // answer, such as Cancel, matches neither branch below and leaves the page open.
            var result = "Close Without Saving";
            
            if (HasChanges())
            {
                var actionResult = await DisplayActionSheet("Close", "Cancel", null, "Save & Close", "Close Without Saving");
                result = actionResult;
            }

            if (result == "Save & Close")
            {
                try
                {
                    // ExecuteSaveCommand is synchronous, so its exceptions are caught here, and a
                    // failed save keeps the page open.
                    ExecuteSaveCommand();
                }
                catch (Exception)
                {
                    ErrorToastNotification("Failed to save print settings");
                    return;
                }

                await PopModalPageModelAsync();
            }
            else if (result == "Close Without Saving")
            {
                await PopModalPageModelAsync();
            }
        }


        public bool HasPrintSettingsChanges()
        {
            // This is a string value comparison. For example, a header edited from "A" to "B"
            // while the snapshot still holds "A" reports true.
            return PrintSettings.CustomFooterText != PrintSettingsOriginal.CustomFooterText
                   || PrintSettings.CustomHeaderText != PrintSettingsOriginal.CustomHeaderText;
        }

        public bool HasChanges()
        {
            // && binds tighter than ||, so the logo flag counts only when logos are supported,
            // while text changes always count.
            return _hasLogoChanges && HasLogoSupport || HasPrintSettingsChanges();
        }

        public void SaveCurrentPrintSettings()
        {
            if (HasPrintSettingsChanges())
            {
                // This is read before the save, because the returned settings replace
                // PrintSettings. It decides between updating and inserting the cache entry.
                var exist = PrintSettings.Id > 0;

                // Assigning the returned settings re-snapshots the header and footer, so
                // HasPrintSettingsChanges is false afterwards.
                PrintSettings = _printSettingsData.SaveUpdatePrinterSettings(PrintSettings, PrintSettings.GroupId.Value);

                if (exist)
                {
                    _printSettingsData.UpdatePrinterSettingsCache(PrintSettings);
                }
                else
                {
                    _printSettingsData.SavePrinterSettingsCache(PrintSettings);
                }

                SuccessToastNotification(Common.Mobile.Resources.NotificationResources.SuccessSavedSuccessfully);
            }
        }

        public void ExecuteSaveCommand()
        {
            DisplayLoading("Saving...");
            // This is captured before saving, because saving re-baselines the text snapshot and
            // clears the logo flag, after which HasChanges would report false.
            var hasChanges = HasChanges();

            SaveCurrentPrintSettings();

            var hasLogoChanges = _hasLogoChanges && HasLogoSupport;
            
            if (hasLogoChanges)
            {
                // A null logo means the stored one is removed. An ID of 0 or less is treated as a
                // new image, so the old one is removed and the new one saved. A logo with a
                // positive ID makes no storage call, but the flag is still cleared.
                if (LogoToSave == null)
                {
                    _digitalMediaData.RemoveDigitalMediaImage(-1, -1, (int)TELRETIA.Common.Enums.ItemType.CitationPrintLogo);
                }
                else if (LogoToSave.ID <= 0)
                {
                    _digitalMediaData.RemoveDigitalMediaImage(-1, -1, (int)TELRETIA.Common.Enums.ItemType.CitationPrintLogo);
                    _digitalMediaData.SaveUpdateDigitalMedia(new List<DigitalMediaManager> {LogoToSave}, -1);
                }
                _hasLogoChanges = false;
            }

            DismissLoading();

            if (hasChanges)
            {
                SuccessToastNotification(Common.Mobile.Resources.NotificationResources.SuccessSavedSuccessfully);
            }
            else
            {
                InfoToastNotification(Common.Mobile.Resources.NotificationResources.InfoNoChangesWereMade);
            }
        }

        #endregion

    }
}
