/*
 * Declares property data access: pull operations and pulls by report Guid list, lookups by report,
 * a paged search, and media and barcode lookups.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Portable.DTO.Property;
using Melberel.DataSync.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IPropertyData : IBaseData
    {
        Task<string> GenerateBarcodeIfGroupEnabled(int groupId);
        PullOperation[] GetPropertyPullOperations(Type dependOn = null, string dependOnProperty = null);
        List<Portable.DTO.Property.Property> GetPropertyByReportId(Guid reportId);
        /// <summary>
        /// Search uses Dto.Property for both the options and the results, while
        /// GetPropertyByReportId returns the Portable DTO Property.
        /// </summary>
        Task<List<Dto.Property>> GetPropertiesBySearchOptions(Dto.Property property, int maxRecordLimit, int page);
        Task PullProperty(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false);
        Task<string> GetPropertyDigitalMedia(int? propertyId);
    }
}
