/*
 * Builds a modal list of caution alerts for one contact, with the contact's first and last name in
 * the title. Init clears the bound list, shows a loading indicator and runs the loading on a
 * background task that is not awaited. The contact's caution entries become alerts typed through
 * the CautionType dictionary, and each unexpired trespass whose contact record leads to a report
 * becomes a TRESPASSER alert naming that report. Unlike the multi-contact list page, the alerts
 * carry no contact name. The collected alerts replace Cautions in one call on the UI thread; on
 * failure only the title changes, and the loading indicator is dismissed either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class ContactCautionPageModel : TalroNorBasePageModel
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

        public ContactCautionPageModel(IDictionaryData dictionaryData, IReportData reportData, IUserData userData, IContactData contactData)
        {
            _dictionaryData = dictionaryData;
            _reportData = reportData;
            _userData = userData;
            _contactData = contactData;
            // CloseCommand comes from the base page model and is wired here to popping this modal
            // page.
            this.CloseCommand = this.GetTapCommand(new Action(async () => await this.ExecuteCloseCommand()));
        }

        public void Init(ContactModel contact)
        {
            // The clear runs on the UI thread because the view is bound to Cautions.
            RunOnUiThread(() => Cautions.Clear());
            Title = contact.FirstName + " " + contact.LastName + " has Cautionary Alerts!";
            DisplayLoading("Loading...");
            // Init does not wait for this task, so callers get control back before any alerts
            // exist.
            Task.Run(() =>
            {
                try
                {
                    LoadCautionsAndTrespasses(contact);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine("Loading cautions failed: " + ex);
                    // A failure before ReplaceRange publishes nothing, so the list stays empty
                    // under the error title.
                    RunOnUiThread(() => Title = "Unable to load cautionary alerts");
                }
                finally
                {
                    // Runs after success or failure so the loading indicator never stays up.
                    DismissLoading();
                }
            });
        }

        public async Task ExecuteCloseCommand()
        {
            await PopModalPageModelAsync();
        }

        private void LoadCautionsAndTrespasses(ContactModel contact)
        {
            var cautions = new List<CautionAlert>();

            // The null-conditional comparison treats a null list like an empty one, and both are
            // skipped.
            if (contact.MasterUseCautions?.Count > 0)
            {
                LoadCautions(contact.MasterUseCautions, cautions);
            }

            if (contact.Trespasses?.Count > 0)
            {
                LoadTrespasses(contact.Trespasses, cautions);
            }

            // Publishing once with ReplaceRange updates the bound list in a single UI-thread step
            // rather than once per alert.
            RunOnUiThread(() => Cautions.ReplaceRange(cautions));
        }

        private void LoadCautions(List<MasterEntityUseCaution> masterEntityUseCautions, List<CautionAlert> cautions)
        {
            foreach (MasterEntityUseCaution masterEntityUseCaution in masterEntityUseCautions)
            {
                // A null, zero or negative CautionTypeId stays -1; a positive id such as 3 is
                // passed on as 3.
                int cautionTypeId = -1;
                int? cautiondTypeId;
                if ((cautiondTypeId = masterEntityUseCaution.CautionTypeId) > 0)
                    cautionTypeId = cautiondTypeId.Value;
                CautionAlert cautionAlert = new CautionAlert()
                {
                    CautionType = this.GetCautionTypeValue(cautionTypeId),
                    Description = masterEntityUseCaution.Note
                };
                cautions.Add(cautionAlert);
            }
        }

        private void LoadTrespasses(List<EntityTrespass> trespasses, List<CautionAlert> cautions)
        {
            foreach (EntityTrespass entityTrespass in trespasses)
            {
                // A trespass with no expiration date always counts. One expiring today is kept,
                // and an earlier date is skipped.
                DateTime? expirationDate = entityTrespass.ExpirationDate;
                if (expirationDate.HasValue)
                {
                    expirationDate = entityTrespass.ExpirationDate;
                    if (expirationDate.Value < DateTime.Today.Date) continue;
                }
                // The first contact record found for ContactId supplies the report; if none is
                // found, the trespass adds no alert.
                var entityContact = _contactData.GetContactByEntityId(entityTrespass.ContactId);
                if (entityContact.Count > 0)
                {
                    Report reportServerById = this._reportData.GetReportFromServerById(entityContact[0].fk_Report);
                    var modulePrefix = string.Empty;
                    // Only report types 111 and 103 get a module-name prefix, taken from
                    // Investigation and CaseReport respectively.
                    if (reportServerById.ReportTypeId == 111)
                        modulePrefix = this._userData.GetModuleName(ReportType.Investigation) + " ";
                    else if (reportServerById.ReportTypeId == 103)
                        modulePrefix = this._userData.GetModuleName(ReportType.CaseReport) + " ";
                    // A blank ReferenceNumber falls back to TrackingNumber. For example, a
                    // type-111 report with ReferenceNumber "R-7" gives the Investigation module
                    // name, a space, then R-7.
                    var reportNumber = modulePrefix + (!string.IsNullOrWhiteSpace(reportServerById.ReferenceNumber) ? reportServerById.ReferenceNumber : reportServerById.TrackingNumber.ToString());
                    var item = new CautionAlert()
                    {
                        CautionType = "TRESPASSER",
                        Description = "Active Trespass " + reportNumber
                    };
                    cautions.Add(item);
                }
            }
        }

        private  string GetCautionTypeValue(int id)
        {
            // Returns the Value of the first cached CautionType row whose Id matches; null when
            // nothing matches, which makes the alert's CautionType null.
            List<DictionaryRowSQLite> list = this._dictionaryData.GetDictionariesCache(-1, "CautionType", false).Where(c => c.Id == id).ToList();
            if (list.Any())
                return list.First().Value;
            return null;
        }
    }
}
