/*
 * Builds a modal list of caution alerts for several dispatch contacts at once. Init clears the
 * bound list, sets the title, shows a loading indicator and starts the loading on a background
 * task without waiting for it. Each contact adds one alert per caution entry, named through the
 * CautionType dictionary, and one per unexpired trespass whose contact record leads to a report;
 * every alert carries the contact's name. Alerts are collected in a local list and published to
 * Cautions in one ReplaceRange on the UI thread. If loading fails, the title changes instead, and
 * the loading indicator is dismissed in either case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using TELRETIA.Dto;
using TELRETIA.Common.Enums;
using ReportType = TELRETIA.Common.Enums.ReportType;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class ContactCautionListPageModel : TalroNorBasePageModel
    {
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    RaisePropertyChanged(nameof(Title));
                }
            }
        }
        private string _title = string.Empty;

        private readonly IDictionaryData _dictionaryData;
        private readonly IReportData _reportData;
        private readonly IUserData _userData;
        private readonly IContactData _contactData;

        public ObservableRangeCollection<CautionAlert> Cautions { get; private set; } = new ObservableRangeCollection<CautionAlert>();

        public ContactCautionListPageModel(IDictionaryData dictionaryData, IReportData reportData, IUserData userData, IContactData contactData)
        {
            _dictionaryData = dictionaryData;
            _reportData = reportData;
            _userData = userData;
            _contactData = contactData;
            // CloseCommand is declared in the base page model; here it is bound to popping this
            // modal page.
            this.CloseCommand = this.GetTapCommand(new Action(async () => await this.ExecuteCloseCommand()));
        }

        public void Init(List<DispatchContactModel> contacts)
        {
            // Cautions is bound to the view, so it is cleared on the UI thread.
            this.RunOnUiThread(() => this.Cautions.Clear());
            this.Title = "Cautionary Alerts!";
            this.DisplayLoading("Loading...");
            // The task is not awaited, so Init returns while the loading is still running.
            Task.Run(() =>
            {
                try
                {
                    this.LoadCautionsAndTrespasses(contacts);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex);
                    // An exception thrown before ReplaceRange leaves Cautions empty, because no
                    // partial results are published.
                    this.RunOnUiThread(() => this.Title = "Unable to load cautionary alerts");
                }
                finally
                {
                    // DismissLoading runs whether loading succeeded or failed.
                    DismissLoading();
                }
            });
        }

        public async Task ExecuteCloseCommand()
        {
            await this.PopModalPageModelAsync();
        }

        private void LoadCautionsAndTrespasses(List<DispatchContactModel> contacts)
        {
            var cautions = new List<CautionAlert>();

            foreach (DispatchContactModel contact in contacts)
            {
                // The null-conditional Count gives null for a missing list, and null > 0 is false,
                // so null and empty lists are both skipped.
                if (contact.MasterUseCautions?.Count > 0)
                {
                    LoadCautions(contact.MasterUseCautions, cautions, contact.ContactName);
                }

                if (contact.Trespasses?.Count > 0)
                {
                    LoadTrespasses(contact.Trespasses, cautions, contact.ContactName);
                }
            }
            this.RunOnUiThread(() => this.Cautions.ReplaceRange(cautions));
        }

        private void LoadCautions(List<MasterEntityUseCaution> masterEntityUseCautions, List<CautionAlert> cautions, string contactName)
        {
            foreach (MasterEntityUseCaution masterEntityUseCaution in masterEntityUseCautions)
            {
                // A missing or non-positive CautionTypeId falls back to -1. For example, a null id
                // gives null > 0, which is false, so -1 is passed to the dictionary lookup.
                int cautionTypeId = -1;
                int? cautiondTypeId;
                if ((cautiondTypeId = masterEntityUseCaution.CautionTypeId) > 0)
                    cautionTypeId = cautiondTypeId.Value;
                CautionAlert cautionAlert = new CautionAlert()
                {
                    ContactName = contactName,
                    CautionType = this.GetCautionTypeValue(cautionTypeId),
                    Description = masterEntityUseCaution.Note
                };
                cautions.Add(cautionAlert);
            }
        }

        private void LoadTrespasses(List<EntityTrespass> trespasses, List<CautionAlert> cautions, string contactName)
        {
            foreach (EntityTrespass entityTrespass in trespasses)
            {
                // Trespasses with no expiration date are always kept. A date before today is
                // skipped, while one equal to today is still shown; for example, yesterday's date
                // leads to continue.
                DateTime? expirationDate = entityTrespass.ExpirationDate;
                if (expirationDate.HasValue)
                {
                    expirationDate = entityTrespass.ExpirationDate;
                    if (expirationDate.Value < DateTime.Today.Date) continue;
                }
                // With no contact record for the trespass's ContactId, no alert is added; with
                // several, only the first one's report is used.
                var entityContact = _contactData.GetContactByEntityId(entityTrespass.ContactId);
                if (entityContact.Count > 0)
                {
                    Report reportServerById = this._reportData.GetReportFromServerById(entityContact[0].fk_Report);
                    var modulePrefix = string.Empty;
                    // Report type 111 is prefixed with the Investigation module name and 103 with
                    // the CaseReport module name; any other type gets no prefix.
                    if (reportServerById.ReportTypeId == 111)
                        modulePrefix = this._userData.GetModuleName(ReportType.Investigation) + " ";
                    else if (reportServerById.ReportTypeId == 103)
                        modulePrefix = this._userData.GetModuleName(ReportType.CaseReport) + " ";
                    // ReferenceNumber is preferred and TrackingNumber is the fallback. For
                    // example, a type-103 report with a blank ReferenceNumber and TrackingNumber
                    // 42 gives the CaseReport module name, a space, then 42.
                    var reportNumber = modulePrefix + (!string.IsNullOrWhiteSpace(reportServerById.ReferenceNumber) ? reportServerById.ReferenceNumber : reportServerById.TrackingNumber.ToString());
                    var item = new CautionAlert()
                    {
                        ContactName = contactName,
                        CautionType = "TRESPASSER",
                        Description = "Active Trespass " + reportNumber
                    };
                    cautions.Add(item);
                }
            }
        }

        private string GetCautionTypeValue(int id)
        {
            // Filters the cached CautionType dictionary by id and returns the first matching row's
            // Value, or null when no row matches, such as for the -1 fallback id when no row has
            // that id.
            List<DictionaryRowSQLite> list = this._dictionaryData.GetDictionariesCache(-1, "CautionType", false).Where(c => c.Id == id).ToList();
            if (list.Any())
                return list.First().Value;
            return null;
        }
    }
}
