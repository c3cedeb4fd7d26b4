/*
 * Keeps printer settings and the print logo in the local offline SQLite database and sends
 * settings changes to the server. LoadPrinterSettingData first clears both cached tables. It then
 * fetches settings and the logo image at the same time and writes each into the cache as it
 * arrives. The static CacheStatus is shared by every instance and records progress, so a load that
 * succeeded is not repeated. The cache readers and writers log errors and return null, 0 or an
 * empty object instead of throwing, and SaveUpdatePrinterSettings sends one setting to the server
 * for a chosen group.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using SQLite;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class PrinterSettingsData : BaseData, IPrinterSettingsData
    {
        private readonly IDataClient _dataClient;
        private readonly IDigitalMediaData _digitalMediaData;

        /// <summary>
        /// Group id -1 is used for the bulk load, while the save path builds its URL from the
        /// caller's group.
        /// </summary>
        private const string PrinterSettingsUrl = "/api/printersettings/?groupid=-1";

        /// <summary>
        /// Static, so the load state is shared by all instances for the life of the process, and
        /// LoadPrinterSettingData is the only code here that sets it.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        public PrinterSettingsData(IDataClient dataClient, IDigitalMediaData digitalMediaData)
        {
            _dataClient = dataClient;
            _digitalMediaData = digitalMediaData;
        }

        public PrinterSettings GetPrinterSettingsByGroupIdCache(int? groupId)
        {
            // A null group can match no row, so the database is not queried.
            if (groupId == null)
            {
                return null;
            }

            try
            {
                var printerSettings = _dataClient.OfflineDB.Table<PrinterSettings>().FirstOrDefault(e => e.GroupId == groupId);
                return printerSettings;
            }
            catch (Exception exception)
            {
                Logger.Log(exception);
                return null;
            }
        }

        public PrintLogoModel GetPrintLogoModelFromCache()
        {
            try
            {
                // An empty table yields null here; only a database exception produces the blank
                // model below.
                return _dataClient.OfflineDB.Table<PrintLogoModel>().FirstOrDefault();
            }
            catch (Exception exception)
            {
                Logger.Log(exception);
                return new PrintLogoModel();
            }
        }

        public int? SavePrinterSettingsCache(PrinterSettings printerSettings)
        {
            try
            {
                _dataClient.OfflineDB.Insert(printerSettings);
                return printerSettings.Id;
            }
            catch (Exception exception)
            {
                Logger.Log(exception);
                // Failure is reported as 0 even though the return type allows null.
                return 0;
            }
        }

        public int UpdatePrinterSettingsCache(PrinterSettings printerSettings)
        {
            try
            {
                // Returns the row count reported by the update, so 0 covers both no matching row
                // and a logged failure.
                return _dataClient.OfflineDB.Update(printerSettings);
            }
            catch (Exception exception)
            {
                Logger.Log(exception);
                return 0;
            }
        }
        
        public PrinterSettings SaveUpdatePrinterSettings(PrinterSettings printerSettings, int groupId)
        {
            // Starts as a blank setting so every path, failures included, returns a non-null
            // object.
            var printerSetting = new PrinterSettings();
            try
            {
                ResponseDTO<PrinterSettings> responseDto = null;
                var request = new PrinterSettingsRequest { PrinterSetting = printerSettings };
                var saveRequest = string.Format("/api/printersettings/?groupid={0}", groupId);
                try
                {
                    // A positive Id means the server already has the row, so it is updated.
                    // Otherwise a new row is created and the server's Id from Results[0] is copied
                    // back into the caller's object, so an Id of 0 becomes that returned Id.
                    if (printerSettings.Id > 0)
                    {
                        responseDto = _dataClient.Update<ResponseDTO<PrinterSettings>>(saveRequest, request);
                    }
                    else
                    {
                        responseDto = _dataClient.Create<ResponseDTO<PrinterSettings>>(saveRequest, request);
                        printerSettings.Id = responseDto.Results[0].Id;
                    }
                }
                catch (Exception exception)
                {
                    // A failed call is logged and falls through with responseDto left null, so the
                    // blank setting is returned.
                    Logger.Log(exception);
                }

                if (responseDto?.Results != null && responseDto.Results.Count > 0)
                {
                    printerSetting = responseDto.Results[0];
                }

                return printerSetting;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return printerSetting;
            }            
        }

        public async Task LoadPrinterSettingData()
        {
            // Only an earlier successful load short-circuits, so Started and CompletedFailed both
            // lead to a full reload.
            if (CacheStatus == CacheStatus.CompletedSuccessfully)
            {
                return;
            }

            // Both tables are cleared before fetching, so if the fetch fails the cache is left
            // empty rather than holding old rows.
            WriteToCache(() =>
            {
                _dataClient.OfflineDB.DeleteAll<PrinterSettings>();
                _dataClient.OfflineDB.DeleteAll<PrintLogoModel>();
            });

            CacheStatus = CacheStatus.Started;

            try
            {
                var printerSettingTask = _dataClient.GetAsync<ResponseDTO<PrinterSettings>>(PrinterSettingsUrl, true).ContinueWith(t =>
                {
                    // Reading t.Result on a faulted fetch rethrows inside the continuation, which
                    // faults this task and surfaces at WhenAll.
                    if (t.Result?.Results?.Count > 0)
                    {
                        WriteToCache(() => _dataClient.OfflineDB.InsertAll(t.Result.Results, typeof(PrinterSettings)));
                    }
                });
                
                var digitalMediaTask = _digitalMediaData.GetDigitalMediaManagerForThumbnailByParentIdAsync("-1",-1, (int)TELRETIA.Common.Enums.ItemType.CitationPrintLogo)
                        .ContinueWith(t =>
                        {
                            // With no logo data nothing is inserted, so the logo table stays
                            // empty.
                            if (string.IsNullOrWhiteSpace(t.Result?.DigitalMediaData))
                            {
                                return;
                            }
                    
                            var printLogoModel = new PrintLogoModel()
                            {
                                DigitalMediaData = t.Result.DigitalMediaData
                            };
                            WriteToCache(() => _dataClient.OfflineDB.Insert(printLogoModel));
                        });

                // Waits for both continuations, and an exception from either is rethrown here and
                // handled below.
                await Task.WhenAll(printerSettingTask, digitalMediaTask);
                
                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception exception)
            {
                Logger.Log(exception);
                // A success already recorded in the shared status is not overwritten.
                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                {
                    CacheStatus = CacheStatus.CompletedFailed;
                }                
            }
        }
    }
}
