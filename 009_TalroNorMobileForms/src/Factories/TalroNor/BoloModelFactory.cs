/*
 * Maps bolo records to BoloModel objects in three forms. The full form adds read state for the
 * signed-in user and report data from the inherited PopulateReportData. The list item has only
 * read state and group. The history form is fetched from the server. The full and history forms
 * set the bolo fields before report data is filled, so ReportId is written again from the report.
 */
using System.Threading.Tasks;
using TELRETIA.Common.Extensions;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Bolo;
using TELRETIA.Portable.DTO.Report;
using TalroNor.Mobile.Forms.Models.TalroNor;

namespace TalroNor.Mobile.Forms.Factories.TalroNor
{
    public class BoloModelFactory : ReportModelFactory<BoloModel>, IBoloModelFactory
    {
        private readonly IBoloData _boloData;

        public BoloModelFactory(IBoloData boloData, IReportData reportData, IGroupData groupData, IUserData userData,
            IDictionaryData dictionaryData, ISystemSettingsData systemSettingsData,
            IContactModelFactory contactModelFactory, IVehicleModelFactory vehicleModelFactory,
            IDispositionData dispositionData, IPropertyModelFactory propertyModelFactory) : base(reportData, groupData,
            userData, dictionaryData, systemSettingsData, dispositionData, contactModelFactory, vehicleModelFactory, propertyModelFactory)
        {
            _boloData = boloData;
        }

        public BoloModel Create(Bolo bolo)
        {
            var user = _userData.GetUser();
            // Read state is kept per user: the lookup uses the signed-in user's id, and when there
            // is no record the model is unread and has no read date.
            var userBolo = _boloData.GetReadInformation(user.Id.Value, bolo.ReportId);
            var boloModel = new BoloModel()
            {
                ReleaseDate = bolo.ReleaseDate,
                BoloType = bolo.BoloType,
                BoloTypeId = bolo.BoloTypeId,
                ExpirationDate = bolo.ExpirationDate,
                IsRead = userBolo?.IsRead ?? false,
                ReadDate = userBolo?.ReadDate,
                GeneratedAsResultOf = bolo.GeneratedAsResultOf,
                ActionPlan = bolo.ActionPlan,
                ActionTaken = bolo.ActionTaken,
                RecordDate = bolo.RecordDate,
                ReportId = bolo.ReportId.ToString()
            };

            // The bolo's Recorder is the recorder argument, so PopulateOfficer can fill an empty
            // report recorder with the signed-in user.
            PopulateReportData(boloModel, bolo.Recorder, bolo.ReportId);

            return boloModel;
        }

        /// <summary>
        /// Skips the report lookups and leaves out GeneratedAsResultOf, ActionPlan and ActionTaken.
        /// Group is resolved only for a positive group id that matches a stored group.
        /// </summary>
        public BoloModel CreateListItem(Bolo bolo)
        {
            var user = _userData.GetUser();
            var userBolo = _boloData.GetReadInformation(user.Id.Value, bolo.ReportId);
            var boloModel = new BoloModel()
            {
                ReleaseDate = bolo.ReleaseDate,
                BoloType = bolo.BoloType,
                BoloTypeId = bolo.BoloTypeId,
                ExpirationDate = bolo.ExpirationDate,
                IsRead = userBolo?.IsRead ?? false,
                ReadDate = userBolo?.ReadDate,
                RecordDate = bolo.RecordDate,
                ReportId = bolo.ReportId.ToString()
            };

            if (bolo.GroupId > 0)
            {
                var groupDto = _groupData.GetGroupById(bolo.GroupId);
                if (groupDto != null)
                    boloModel.Group = new Common.Mobile.Forms.Controls.AutoCompleteObject(groupDto.Name, groupDto.Id.Value);
            }

            return boloModel;
        }

        public async Task<BoloModel> CreateForReportHistoryViewing(System.Guid reportId)
        {
            // A bolo that is not found on the server gives null instead of a model. No read
            // information is looked up here, so the model carries no read state.
            var boloDto = await _boloData.RetrieveSingleBoloFromServerForHistory(reportId);

            if (boloDto == null)
                return null;

            var boloModel = new BoloModel()
            {
                ReleaseDate = boloDto.ReleaseDate,
                BoloType = boloDto.BoloType,
                BoloTypeId = boloDto.BoloTypeId,
                ExpirationDate = boloDto.ExpirationDate,
                GeneratedAsResultOf = boloDto.GeneratedAsResultOf,
                ActionPlan = boloDto.ActionPlan,
                ActionTaken = boloDto.ActionTaken,
                RecordDate = boloDto.RecordDate,
                ReportId = boloDto.ReportId.ToString()
            };

            // This is awaited before PopulateReportData, so the report lookups by id run only
            // after the pull has finished.
            await _boloData.PullSingleBoloDataForSearchHistory(reportId);

            PopulateReportData(boloModel, boloDto.Recorder, reportId);

            return boloModel;
        }
    }
}
