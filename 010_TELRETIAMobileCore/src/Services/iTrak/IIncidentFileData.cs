/*
 * Declares incident file data access. It loads and searches files online and offline, searches
 * participants, reads and pulls single files and narratives, and creates files, narratives and
 * child records.
 */
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.IncidentFile;
using iTrak.Mobile.DTO.DailyLog;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public interface IIncidentFileData : IBaseData
    {
        Task LoadIncidentFileAndData();
        /// <summary>
        /// The online search and the offline search below take the same IncidentFileRequest, but
        /// only this one is asynchronous.
        /// </summary>
        Task<List<IncidentFile>> SearchIncidentFilesWithOptions(IncidentFileRequest request);
        List<IncidentFile> SearchOfflineIncidentFilesWithOptions(IncidentFileRequest request);
        /// <summary>
        /// personType is required, and searchTerm defaults to null.
        /// </summary>
        Task<List<Person>> SearchParticipantsAsync(PersonType personType, string searchTerm = null);

        IncidentFile GetSyncTableIncidentFileById(Guid incidentFileId);
        IncidentFileNarrative GetSyncTableIncidentFileNarrativeById(Guid incidentFileNarrativeId);
        Task PullIncidentFileById(Guid incidentFileId);

        IncidentFile NewIncidentFile(Property property);
        /// <summary>
        /// Builds the file from a daily log; copyMedia defaults to false.
        /// </summary>
        IncidentFile NewIncidentFile(DailyLog dailyLog, bool copyMedia = false);

        IncidentFileNarrative NewIncidentFileNarrative(Guid incidentFileId);

        /// <summary>
        /// The table type must be a class that implements ISynchronizable and has a parameterless
        /// constructor.
        /// </summary>
        IDataSyncTable<TOfflineSyncTable> GetSyncTable<TOfflineSyncTable>() where TOfflineSyncTable: class, ISynchronizable, new();
        /// <summary>
        /// Takes the ids as strings, while narratives and participants take Guids.
        /// </summary>
        List<IncidentFileDigitalMedia> GetIncidentFileDigitalMedia(params string[] incidentFileIds);
        List<IncidentFileNarrative> GetIncidentFileNarratives(params Guid[] incidentFileIds);
        List<IncidentFileParticipant> GetIncidentFileParticipants(params Guid[] incidentFileIds);
    }
}
