/*
 * Builds incident-file participant records stamped with the current user and pulls one person's
 * rows from the server into cached offline sync tables. The two participant builders read the user
 * from `IUserData` and resolve the property name by querying the offline database. The lookup and
 * pull methods work through the offline sync tables that the cache manager hands out. Each pull
 * method filters by the person GUID under the "PersonSync" policy, does nothing for an empty GUID,
 * and logs then rethrows any failure.
 */
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.Charts;
using iTrak.Mobile.DTO.IncidentFile;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using Subject = iTrak.Mobile.DTO.Subject;
using iTrak.Mobile.DTO.CaseItem;
using TELRETIA.Mobile.Core.Services.DataManagement;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    public class PersonData : BaseData, IPersonData
    {
        private readonly IDataClient _dataClient;
        private readonly IUserData _userData;
        private readonly ICacheManager _cacheManager;

        public PersonData(IDataClient dataClient, IUserData userData, ICacheManager cacheManager)
        {
            _dataClient = dataClient;
            _userData = userData;
            _cacheManager = cacheManager;
        }

        /// <summary>
        /// Starts a blank participant of the given type. The property is filled only when the type
        /// is Staff and the GUID matches a Property row. For example, a Contact with a valid
        /// `propertyGuid` gets no lookup, and `PropertyGUID` and `Property` stay at their defaults.
        /// </summary>
        public IncidentFileParticipant CreateNewIncidentFileParticipant(Guid? propertyGuid, PersonType personType)
        {
            // The user is dereferenced without a check, so `GetUser` must return a user here.
            var user = _userData.GetUser();
            var ifParticipant = new IncidentFileParticipant
            {
                PersonType = personType,
                Recorder = user.UserName,
                AssignedBy = user.UserName,
                AssignedDate = DateTime.Now
            };

            if (propertyGuid.HasValue && personType == PersonType.Staff)
            {
                //  A Staff has only one Property. However let's do the lookup again
                var property = _dataClient.OfflineDB.Table<Property>().Where(x => x.Id == propertyGuid.Value).FirstOrDefault();
                if (property != null)
                {
                    ifParticipant.PropertyGUID = property.Id;
                    ifParticipant.Property = property.Name;
                }
            }

            return ifParticipant;
        }

        /// <summary>
        /// Copies the identity fields from the person, then resolves the GUID against the Property
        /// table first and the PropertyGroup table second. A GUID found in both tables therefore
        /// resolves to the Property. If neither table matches, the participant keeps no property.
        /// </summary>
        public IncidentFileParticipant CreateNewIncidentFileParticipant(IPerson person)
        {
            var user = _userData.GetUser();
            var ifParticipant = new IncidentFileParticipant
            {
                PersonGuid = person.PersonGuid,
                PersonType = person.PersonType,
                FirstName = person.FirstName,
                MiddleName = person.MiddleName,
                LastName = person.LastName,
                PersonId = person.PersonId,
                Recorder = user.UserName,
                AssignedBy = user.UserName,
                AssignedDate = DateTime.Now
            };

            //  By default, the Participant does not have any Property
            //  In this case, do not go further since there's nothing else to do. If we do not return here, we might
            //  retrieve a Property we shouldn't
            if (person.PropertyGUID == Guid.Empty)
            {
                return ifParticipant;
            }

            //  Participant has a Property GUID under the "Property", let's look in the DataBase
            var property = _dataClient.OfflineDB.Table<Property>().Where(x => x.Id == person.PropertyGUID).FirstOrDefault();
            if (property != null)
            {
                ifParticipant.PropertyGUID = property.Id;
                ifParticipant.Property = property.Name;
                return ifParticipant;
            }

            //  Otherwise the Property GUID may belong to a "PropertyGroup", let's look in the DataBase
            var propertyGroup = _dataClient.OfflineDB.Table<PropertyGroup>().Where(x => x.Id == person.PropertyGUID).FirstOrDefault();
            if (propertyGroup != null)
            {
                ifParticipant.PropertyGUID = propertyGroup.Id;
                ifParticipant.Property = propertyGroup.Name;
            }

            return ifParticipant;


        }


        /// <summary>
        /// A generic pass-through, so callers get the same cached table instance the pull methods
        /// use.
        /// </summary>
        public IDataSyncTable<TOfflineSyncTable> GetSyncTable<TOfflineSyncTable>() where TOfflineSyncTable : class, ISynchronizable, new()
        {
            return _cacheManager.GetOfflineSyncTable<TOfflineSyncTable>();
        }

        /// <summary>
        /// Matches on `ParticipantAssignmentGUID`, the assignment id, not the person's GUID.
        /// Returns null when no cached row matches.
        /// </summary>
        public IncidentFileParticipant GetSyncTableIncidentFileParticipantById(Guid incidentFileParticipantId)
        {
            var offlineSyncTable = _cacheManager.GetOfflineSyncTable<IncidentFileParticipant>();
            var result = offlineSyncTable.FirstOrDefault(p => p.ParticipantAssignmentGUID == incidentFileParticipantId);
            return result;
        }

        public async Task PullPersonnel(Guid personId)
        {
            // The person id is formatted with the default GUID format, for example
            // "PersonGuid=(11111111-1111-1111-1111-111111111111)".
            var query = $"PersonGuid=({personId})";
            var syncPolicy = "PersonSync";

            try
            {
                // The table is fetched before the empty-GUID check, so a cache failure is logged
                // and rethrown even when there is nothing to pull.
                var personnelTable = _cacheManager.GetOfflineSyncTable<Personnel>();

                if (personId != Guid.Empty)
                {
                    var personnelTableSyncOptions = new SyncQueryOptions
                    {
                        FilterExpression = query
                    };
                    await personnelTable.PullAsync(syncPolicy, personnelTableSyncOptions, false);
                }

            }
            catch (Exception ex)
            {
                // Wraps the original error as the inner exception so the log shows the failing
                // filter. `throw;` then rethrows the original with its stack intact, so callers
                // still see the failure.
                Logger.Log(new Exception($"Error pulling data from PersonnelTable, expression: '{query}'", ex));
                throw;
            }
        }

        /// <summary>
        /// Same steps as `PullPersonnel`, but fills the Contact table; the log message names it
        /// ITrakContactTable.
        /// </summary>
        public async Task PullContact(Guid personId)
        {
            var query = $"PersonGuid=({personId})";
            var syncPolicy = "PersonSync";
            try
            {
                var contactTable = _cacheManager.GetOfflineSyncTable<Contact>();

                if (personId != Guid.Empty)
                {
                    var contactTableSyncOptions = new SyncQueryOptions
                    {
                        FilterExpression = query
                    };
                    await contactTable.PullAsync(syncPolicy, contactTableSyncOptions, false);
                }

            }
            catch (Exception ex)
            {
                Logger.Log(new Exception($"Error pulling data from ITrakContactTable, expression: '{query}'", ex));
                throw;
            }
        }

        /// <summary>
        /// Same steps again for the Subject table. `Subject` here is the `iTrak.Mobile.DTO.Subject`
        /// type chosen by the alias at the top of the file.
        /// </summary>
        public async Task PullSubject(Guid personId)
        {
            var query = $"PersonGuid=({personId})";
            var syncPolicy = "PersonSync";

            try
            {
                var subjectTable = _cacheManager.GetOfflineSyncTable<Subject>();

                if (personId != Guid.Empty)
                {
                    var subjectTableSyncOptions = new SyncQueryOptions
                    {
                        FilterExpression = query
                    };
                    await subjectTable.PullAsync(syncPolicy, subjectTableSyncOptions, false);
                }

            }
            catch (Exception ex)
            {
                Logger.Log(new Exception($"Error pulling data from SubjectTable, expression: '{query}'", ex));
                throw;
            }
        }
    }
}
