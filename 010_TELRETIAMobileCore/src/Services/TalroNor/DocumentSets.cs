using TELRETIA.Dto;
using TELRETIA.Portable.DTO;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    /// <summary>
    /// Looks up the first document set attached to a violation, location, incident type or call
    /// type for a group.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DocumentSets : BaseData
    {
        private readonly IDataClient _dataClient = DI.Get<IDataClient>();

        /// <summary>
        /// Any failure, including a response with no Results, is logged and gives null; callers
        /// cannot tell an error from "no set".
        /// </summary>
        private async Task<EntityMappedDocumentSet> Get(string absoluteUri)
        {
            var results = default(EntityMappedDocumentSet);
            try
            {
                var data = await _dataClient.GetAsync<ResponseDTO<EntityMappedDocumentSet>>(absoluteUri, true);
                results = data.Results.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return results;
        }

        /// <summary>
        /// Returns the first DocumentSet for a given Violation Id.
        /// </summary>
        /// <returns>An EntityMappedDocumentSet.</returns>
        /// <param name="violationId">The Main Violation Id (Not the report Id).</param>
        public async Task<EntityMappedDocumentSet> GetForViolation(int violationId, int groupId)
        {
            // Ids below 1 return null without calling the server.
            if (violationId < 1)
            {
                return null;
            }

            string url = string.Format("/api/Violations/{0}/DocumentSets/?GroupId={1}", violationId, groupId);

            var documentSetEntity = await Get(url);

            return documentSetEntity;
        }

        /// <summary>
        /// Returns the first DocumentSet for a given Location Id.
        /// </summary>
        /// <returns>An EntityMappedDocumentSet</returns>
        /// <param name="locationId">The Main Location Id (Not the report Id). </param>
        public async Task<EntityMappedDocumentSet> GetForLocation(int locationId, int groupId)
        {
            if (locationId < 1)
            {
                return null;
            }

            string url = string.Format("/api/Locations/{0}/DocumentSets/?GroupId={1}", locationId, groupId);

            var result = await Get(url);

            return result;
        }

        /// <summary>
        /// Returns the first DocumentSet for a given IncidentType Id.
        /// </summary>
        /// <returns>An EntityMappedDocumentSet.</returns>
        /// <param name="incidentTypeId">The Main IncidentType Id (Not the report Id).</param>
        public async Task<EntityMappedDocumentSet> GetForIncidentType(int incidentTypeId, int groupId)
        {
            if (incidentTypeId < 1)
            {
                return null;
            }

            string url = string.Format("/api/IncidentTypes/{0}/DocumentSets/?GroupId={1}", incidentTypeId, groupId);
            var result = await Get(url);

            return result;
        }

        /// <summary>
        /// Returns the first DocumentSet for a given CallType.
        /// </summary>
        /// <returns>An EntityMappedDocumentSet.</returns>
        /// <param name="callType">A CallType.</param>
        public async Task<EntityMappedDocumentSet> GetForCallType(string callType, int groupId)
        {
            if (string.IsNullOrEmpty(callType))
            {
                return null;
            }

            // The call type is escaped because it is free text sent as a query value, unlike the
            // numeric ids in the other lookups.
            string url = string.Format("/api/CallTypes/DocumentSets/?callTypeName={0}&GroupId={1}", Uri.EscapeDataString(callType), groupId);

            var result = await Get(url);

            return result;
        }
    }
}
