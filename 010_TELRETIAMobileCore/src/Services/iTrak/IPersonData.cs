/*
 * Declares person data access for incident file participants. Participants can be created from a
 * property and person type or from an existing person. The interface also reads them from the sync
 * table and pulls personnel, contacts and subjects by id.
 */
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Bases;
using System;
using System.Threading.Tasks;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.IncidentFile;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public interface IPersonData : IBaseData
    {
        /// <summary>
        /// The property Guid is nullable.
        /// </summary>
        IncidentFileParticipant CreateNewIncidentFileParticipant(Guid? propertyGuid, PersonType personType);
        IncidentFileParticipant CreateNewIncidentFileParticipant(IPerson person);

        IDataSyncTable<TOfflineSyncTable> GetSyncTable<TOfflineSyncTable>() where TOfflineSyncTable : class, ISynchronizable, new();

        IncidentFileParticipant GetSyncTableIncidentFileParticipantById(Guid incidentFileParticipantId);
        /// <summary>
        /// PullPersonnel, PullContact and PullSubject each take one person Guid and return no
        /// value.
        /// </summary>
        Task PullPersonnel(Guid personId);
        Task PullContact(Guid personId);
        Task PullSubject(Guid personId);
    }
}
