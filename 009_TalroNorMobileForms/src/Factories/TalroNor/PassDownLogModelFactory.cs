/*
 * Copies a pass-down log record field by field into a new PassDownLogModel, with no lookups and no
 * shared state.
 */
using System;
using TELRETIA.Dto;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.PassDownLog;
using TalroNor.Mobile.Forms.Models.TalroNor;

namespace TalroNor.Mobile.Forms.Factories.TalroNor
{
    public class PassDownLogModelFactory : IPassDownLogModelFactory
    {
        public PassDownLogModel Create(PassDownLog passDownLog)
        {
            var passDownLogModel = new PassDownLogModel()
            {
                IsRead = passDownLog.IsRead,
                Type = passDownLog.Type,
                ReferenceNumber = passDownLog.ReferenceNumber,
                RecordDate = passDownLog.RecordDate,
                Location = !string.IsNullOrEmpty(passDownLog.Location) ? passDownLog.Location : string.Empty,
                IncidentActivityType = !string.IsNullOrEmpty(passDownLog.IncidentActivityType) ? passDownLog.IncidentActivityType : string.Empty,
                ExpirationDate = passDownLog.ExpirationDate,
                GroupName = passDownLog.GroupName,
                GroupId = passDownLog.GroupId,
                ReportId = passDownLog.ReportId
            };

            return passDownLogModel;
        }
    }
}
