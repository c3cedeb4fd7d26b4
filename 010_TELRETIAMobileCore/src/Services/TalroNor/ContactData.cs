/*
 * Serves contact data for reports. It reads cached contacts, phones and addresses from the offline
 * sync tables. It builds pull operations that sync contacts first and then their phones, addresses
 * and digital media, filtered by contact IDs. It calls web endpoints to look up IDs, entities and
 * master names. Master-name search results are cut down to one entity each, converted into
 * CitationContact models with dictionary text filled in, and then given thumbnails. An ODBC
 * search, switched on by a system setting, parses an XML payload into contacts. Lookups log
 * failures and return -1, null or an empty list, while sync pulls and the copy call log and
 * rethrow.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using Common.Mobile.Core.Utilities;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Common.Extensions;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Mobile.Core.Utilities;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Contact;
using ServiceStack;

#endregion

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    /// <summary>
    /// The class keeps no mutable state of its own. All six fields are readonly services set once
    /// in the constructor, and every member works through them.
    /// </summary>
    public class ContactData : BaseData, IContactData
    {
        private readonly IDataClient _dataClient;
        private readonly ICacheManager _cacheManager;
        private readonly ISystemSettingsData _systemSettingsData;
        private readonly IUserData _userData;
        private readonly IDictionaryData _dictionaryData;
        private readonly IDigitalMediaData _digitalMediaData;

        public ContactData(IDataClient dataClient, ICacheManager cacheManager, ISystemSettingsData systemSettingsData, IUserData userData, IDictionaryData dictionaryData, IDigitalMediaData digitalMediaData)
        {
            _dataClient = dataClient;
            _cacheManager = cacheManager;
            _systemSettingsData = systemSettingsData;
            _userData = userData;
            _dictionaryData = dictionaryData;
            _digitalMediaData = digitalMediaData;
        }

        /// <summary>
        /// Base route shared by both master-name searches, SearchMasterNamesByNameAsync and
        /// GetMasterNamesByContactOptions.
        /// </summary>
        private const string MasterNameUrl = "/api/MasterName/";

        /// <summary>
        /// Reads only the locally synced Contact table, with no network call. It returns an empty
        /// list when no cached contact has this report ID.
        /// </summary>
        public List<Contact> GetContactsByReportId(Guid reportId)
        {
            return _cacheManager.GetOfflineSyncTable<Contact>().Where(p => p.ReportId == reportId).ToList();
        }

        /// <summary>
        /// Reads the cached ContactPhone rows for one contact. The list is empty when none have
        /// been pulled for it yet.
        /// </summary>
        public List<ContactPhone> GetContactPhonesByContactId(int contactId)
        {
            return _cacheManager.GetOfflineSyncTable<ContactPhone>().Where(p => p.ContactId == contactId).ToList();
        }

        public List<ContactAddress> GetContactAddressesByContactId(int contactId)
        {
            return _cacheManager.GetOfflineSyncTable<ContactAddress>().Where(p => p.ContactId == contactId).ToList();
        }

        /// <summary>
        /// Returns null when no cached contact has this ID, so callers must check before using the
        /// result.
        /// </summary>
        public Contact GetContactById(int contactId)
        {
            return _cacheManager.GetOfflineSyncTable<Contact>().FirstOrDefault(c => c.ContactId == contactId);
        }

        /// <summary>
        /// The contact operation comes first. The other three declare DependOn Contact with
        /// DependOnProperty ContactId, so their IN filters are fed with contact IDs. The optional
        /// dependOn arguments apply only to the contact operation, letting contacts themselves
        /// depend on another type.
        /// </summary>
        public PullOperation[] GetContactPullOperations(Type dependOn = null, string dependOnProperty = null)
        {
            var contactPullOperation = GetContactPullOperation(dependOn, dependOnProperty);
            var contactPhonePullOperation = GetContactPhonePullOperation();
            var contactAddressPullOperation = GetContactAddressPullOperation();
            var contactDigitalMediaPullOperation = GetContactDigitalMediaPullOperation();
            var contactPullOperations = new[]
            {
                contactPullOperation,
                contactPhonePullOperation,
                contactAddressPullOperation,
                contactDigitalMediaPullOperation
            };

            return contactPullOperations;
        }

        /// <summary>
        /// A null or empty report list returns at once without touching any table. Otherwise
        /// contacts are pulled first, and only then their phones, addresses and media.
        /// </summary>
        public async Task PullContact(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false)
        {
            if (reportIdList == null || reportIdList.Count <= 0)
            {
                return;
            }

            var contactsPullOperation = GetContactPullOperation();
            // The report GUIDs are fed into the IN replacement on fk_Report and placed into "{0}
            // and IsInactive = False". For two reports, the filter matches contacts whose
            // fk_Report is either GUID and that are active.
            var query = contactsPullOperation.CreateSyncQueryOptions(reportIdList.Cast<object>());

            try
            {
                var contactTable = _cacheManager.GetOfflineSyncTable<Contact>();
                await contactTable.PullAsync(syncKey, query, shouldIgnoreDelta);
                // The child IDs come from every active contact in the local table after the pull,
                // not only those for the given reports. Children are therefore pulled for all
                // active cached contacts.
                var contactIds = await contactTable.Where(p => p.IsInactive == false).Select(p => p.ContactId).ToListAsync();

                if (contactIds.Count > 0)
                {
                    // The three child pulls start together and run concurrently. Awaiting WhenAll
                    // rethrows the first failure, which the catch below logs with the contact
                    // filter and rethrows. Each child pull also logs its own error first.
                    var pullTasks = new List<Task>
                    {
                        PullContactPhone(syncKey, contactIds, shouldIgnoreDelta),
                        PullContactAddress(syncKey, contactIds, shouldIgnoreDelta),
                        PullContactDigitalMedia(syncKey, contactIds, shouldIgnoreDelta),
                    };
                    await Task.WhenAll(pullTasks);
                }
            }
            catch (Exception e)
            {
                // Wraps the error with the filter expression so the failing query can be traced.
                // The bare throw keeps the original exception and stack for the caller.
                Logger.Log(new Exception($"Error pulling data from ContactTable, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        /// <summary>
        /// Pulls one contact under the fixed sync key "ContactSync" with a hand-built filter
        /// instead of a PullOperation. Afterwards only its digital media is pulled, not its phones
        /// or addresses.
        /// </summary>
        public async Task PullContactById(int contactId, bool shouldIgnoreDelta = false)
        {
            var syncKey = "ContactSync";
            // Matches the single entity by pk_Entity and keeps it only if active. For contactId 42
            // this reads "pk_Entity = 42 and IsInactive = False".
            var expression = $"pk_Entity = {contactId} and IsInactive = False";

            try
            {
                SyncQueryOptions query = new SyncQueryOptions()
                {
                    FilterExpression = expression
                };

                var contactTable = _cacheManager.GetOfflineSyncTable<Contact>();
                await contactTable.PullAsync(syncKey, query, shouldIgnoreDelta);

                var contactEntityIdList = new List<int>
                {
                    contactId
                };

                if (contactEntityIdList.Count <= 0) return;
                await PullContactDigitalMedia(syncKey,  contactEntityIdList);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from ContactTable, expression: '{expression}'", e));
                throw;
            }
        }

        /// <summary>
        /// Sends the text value in the query string and returns the server ID only when it is
        /// positive. A zero or negative result, or any exception, which is logged, gives -1. The
        /// eye-color, gender and race lookups below follow the same rule.
        /// </summary>
        public async Task<int> GetHairColorIdByValueAsync(string hairColor)
        {
            try
            {
                var url = $"/api/entity/GetHairColorIdByValueAsync?hairColor={hairColor}";
                var response = await _dataClient.GetAsync<ResponseDTO<int>>(url, true);

               if (response.Result > 0)
                   return response.Result;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return -1;
        }

        public async Task<int> GetEyeColorIdByValueAsync(string eyeColor)
        {
            try
            {
                var url = $"/api/entity/GetEyeColorIdByValueAsync?eyeColor={eyeColor}";
                var response = await _dataClient.GetAsync<ResponseDTO<int>>(url, true);

                if (response.Result > 0)
                    return response.Result;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return -1;
        }

        public async Task<int> GetGenderIdByValueAsync(string gender)
        {
            try
            {
                var url = $"/api/entity/GetGenderIdByValueAsync?gender={gender}";
                var response = await _dataClient.GetAsync<ResponseDTO<int>>(url, true);

                if (response.Result > 0)
                    return response.Result;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return -1;
        }

        public async Task<int> GetRaceIdByValueAsync(string race)
        {
            try
            {
                var url = $"/api/entity/GetRaceIdByValueAsync?race={race}";
                var response = await _dataClient.GetAsync<ResponseDTO<int>>(url, true);

                if (response.Result > 0)
                    return response.Result;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return -1;
        }

        /// <summary>
        /// Null input returns null. The initializer indexes Entities[0] for every entity field, so
        /// Entities must hold at least one item. GetContactsByMultipleOptions ensures this by
        /// leaving exactly one entity in place.
        /// </summary>
        public CitationContact ConvertToContactModelUI(MasterName masterNameContact)
        {
            CitationContact convertedContactDTO = null;
            if (masterNameContact == null) return convertedContactDTO;

            // An entity key below 1 is normalized to -1, so 0 becomes -1. Later checks on EntityId
            // > 0, such as the thumbnail pass, then treat the contact as having no stored entity.
            if (masterNameContact.Entities != null)
                if (masterNameContact.Entities[0] != null)
                    if (masterNameContact.Entities[0].pk_Entity < 1)
                        masterNameContact.Entities[0].pk_Entity = -1;

            // RecordDate is the master name's Unix-time string parsed with long.Parse, so a null
            // or non-numeric value throws. A null Height becomes 0. Addresses and phones are first
            // copied as-is, and may be filtered next.
            convertedContactDTO = new CitationContact
            {
                IsMinor = masterNameContact.Entities[0].IsMinor,
                MasterNameId = masterNameContact.Entities[0].fk_MasterName,
                FirstName = masterNameContact.FirstName,
                MiddleName = masterNameContact.MiddleName,
                LastName = masterNameContact.LastName,
                DateOfBirth = BlankDate.ConvertStringToDateOfBirth(masterNameContact.DateOfBirth),
                RecordDate = long.Parse(masterNameContact.RecordDate).FromUnixTime(),
                EntityId = masterNameContact.Entities[0].pk_Entity,
                CitationId = masterNameContact.Entities[0].fk_Report,
                ContactTypeId = masterNameContact.Entities[0].fk_ContactType,
                Height = masterNameContact.Entities[0].Height ?? 0,
                IsInactive = masterNameContact.Entities[0].IsInactive,
                Email = masterNameContact.Email,
                digitalMedia = masterNameContact.Entities[0].thumbnail,
                PhoneNumbers = masterNameContact.Entities[0].phones,
                Addresses = masterNameContact.Entities[0].Addresses,
                DriversLicenseNumber = masterNameContact.Entities[0].DriversLicenseNumber,
                DriversLicenseState = masterNameContact.Entities[0].DriversLicenseState,
                SSNumber = masterNameContact.Entities[0].SSNumber,
                GenderId = masterNameContact.Entities[0].fk_Gender,
                ApproxAgeId = masterNameContact.Entities[0].fk_Age,
                HairColorId = masterNameContact.Entities[0].fk_HairColor,
                RaceEthnicityId = masterNameContact.Entities[0].fk_Race,
                EyeColorId = masterNameContact.Entities[0].fk_EyeColor,
                BuildId = masterNameContact.Entities[0].fk_Build,
                DemeanorId = masterNameContact.Entities[0].fk_Demeanor,
                Clothing = masterNameContact.Entities[0].Clothing,
                Weight = masterNameContact.Entities[0].Weight,
                MasterUseCautions = masterNameContact.UseCaution,
                Trespasses = masterNameContact.Trespasses
            };

            // ConvertContactEntities fills in dictionary display text and swaps addresses and
            // phones for their active items only. It must run after the initializer, which it
            // overwrites in part.
            if (masterNameContact.Entities != null && masterNameContact.Entities.Any())
            {
                ConvertContactEntities(masterNameContact, ref convertedContactDTO);
            }
            return convertedContactDTO;
        }

        /// <summary>
        /// Requests a single entity with groupId -1 and returns the first result. It returns null
        /// when the server sends no results or the call fails, with the failure logged.
        /// </summary>
        public async Task<Entity> GetEntityByIdAsync(int entityId)
        {
            try
            {
                var url = $"/api/entity/?groupId=-1&id={entityId}";
                var response = await _dataClient.GetAsync<ResponseDTO<Entity>>(url, true);

                if (response.Results != null && response.Results.Count > 0)
                    return response.Results[0];
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return null;
        }

        /// <summary>
        /// Synchronous form of the entity lookup. A null ID returns an empty list without a call,
        /// and a failure returns an empty list. On success the server's Results list is returned as
        /// it arrives.
        /// </summary>
        public List<Entity> GetContactByEntityId(int? entityId)
        {
            if (!entityId.HasValue)
                return new List<Entity>();

            try
            {
                var url = $"/api/entity/?groupId=-1&id={entityId}";
                var response = _dataClient.Get<ResponseDTO<Entity>>(url, true);
                return response.Results;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return new List<Entity>();
            }
        }

        /// <summary>
        /// Each non-blank name part is trimmed and set on the request; blank ones stay unset so
        /// they don't narrow the search. A failure is logged and yields an empty list, while
        /// success returns the server's Results as-is.
        /// </summary>
        public async Task<List<MasterName>> SearchMasterNamesByNameAsync(string lastName, string firstName, string middleName)
        {
            var masterNameRequest = new MasterNameRequest
            {
                MasterName = new MasterName(),
                nameOrSSN = null
            };

            // RecordDate null and Recorder -1 match the defaults GetRequest uses for the
            // multi-option search.
            masterNameRequest.MasterName.RecordDate = null;
            masterNameRequest.MasterName.Recorder = -1;

            if (!String.IsNullOrWhiteSpace(lastName))
            {
                masterNameRequest.MasterName.LastName = lastName.Trim();
            }
            if (!String.IsNullOrWhiteSpace(firstName))
            {
                masterNameRequest.MasterName.FirstName = firstName.Trim();
            }
            if (!String.IsNullOrWhiteSpace(middleName))
            {
                masterNameRequest.MasterName.MiddleName = middleName.Trim();
            }

			try
	        {
		        var response = await _dataClient.GetAsync<ResponseDTO<MasterName>, MasterNameRequest>(masterNameRequest, MasterNameUrl);
		        return response.Results;
	        }
	        catch (Exception ex)
	        {
		        Logger.Log(ex);
                return new List<MasterName>();
	        }
        }

        /// <summary>
        /// If every text criterion is blank and every numeric criterion is zero, the method returns
        /// an empty list without calling the server. Because of short-circuit evaluation, the guard
        /// also writes 0 back into null numeric fields of the caller's contact. For example, Age
        /// null and RaceEthnicityId 3 sets Age to 0, stops at Race, leaves Gender, Weight and
        /// Height untouched, and the search goes ahead.
        /// </summary>
        public async Task<List<MasterName>> GetMasterNamesByContactOptions(CitationContact contact, int maxRecordLimitPlusOne)
        {
            if(string.IsNullOrWhiteSpace(contact.FirstName) &&
                string.IsNullOrWhiteSpace(contact.MiddleName) &&
                string.IsNullOrWhiteSpace(contact.LastName) &&
                string.IsNullOrWhiteSpace(contact.SSNumber) &&
                string.IsNullOrWhiteSpace(contact.DriversLicenseNumber) &&
                ((contact.Age = contact.Age ?? 0) == 0 && (contact.RaceEthnicityId = contact.RaceEthnicityId ?? 0) == 0 && (contact.GenderId = contact.GenderId ?? 0) == 0 && (contact.Weight = contact.Weight ?? 0) == 0 && (contact.Height = contact.Height ?? 0) == 0))
            {
	            return new List<MasterName>();
            }

		    // maxRecordLimitPlusOne is passed through unchanged as the request's MaxRecordLimit.
		    var request = GetRequest(contact, maxRecordLimitPlusOne);

			try
			{
				var response = await _dataClient.GetAsync<ResponseDTO<MasterName>, MasterNameRequest>(request, MasterNameUrl);
				return response.Results;
			}
			catch (Exception ex)
			{
				Logger.Log(ex);
				return new List<MasterName>();
			}
        }

        /// <summary>
        /// Returns null, not an empty list, when no master names match, so callers must check for
        /// null. Otherwise each master name becomes exactly one CitationContact, in the server's
        /// order.
        /// </summary>
        public async Task<List<CitationContact>> GetContactsByMultipleOptions(CitationContact contact, int maxRecordLimitPlusOne)
        {
            var masterNames = await GetMasterNamesByContactOptions(contact, maxRecordLimitPlusOne);
            if (masterNames == null || masterNames.Count == 0)
                return null;

            var contactList = new List<CitationContact>();

            foreach (var masterName in masterNames)
            {
                // Fallback entity built from the master name's own fields. It is used only when
                // the master name has no entities.
                var entity = ConvertFromMasternameToEntity(masterName);

                if (masterName.Entities != null &&
                    masterName.Entities.Count > 0)
                {
                    // Picks the entity with the greatest RecordDate. RecordDate is a string, so
                    // the order is by text, which matches time order for Unix-time strings of
                    // equal length. The chosen entity's RecordDate is then overwritten with the
                    // current Unix time.
                    var entities = masterName.Entities.OrderByDescending(mn => mn.RecordDate).ToList();
                    entities[0].RecordDate = DateTime.Now.ToUnixTime().ToString();
                    entity = entities[0];
                }

                if (entity != null)
                {
                    // Entities is left holding exactly one item, so the Entities[0] reads in
                    // ConvertToContactModelUI see that entity. When Entities is null, a new list
                    // is created to hold the fallback entity built from the master name.
                    if (masterName.Entities == null)
                        masterName.Entities = new List<Entity>();
                    masterName.Entities.Clear();
                    masterName.Entities.Add(entity);
                }

                // ConvertToContactModelUI reads Entities[0], which here is the single entity left
                // in place above.
                contactList.Add(ConvertToContactModelUI(masterName));
            }

            // Fills digitalMedia on the converted contacts in place before the list is returned.
            await GetDigitalMediaForCitationContacts(contactList);
            return contactList;
        }

        /// <summary>
        /// Returns an empty list unless the system setting "EnableOdbcModule" exists with data
        /// equal to "true" in any letter case. With the setting off, no request is made.
        /// </summary>
        public async Task<List<CitationContact>> SearchContactsODBC(string ID, string FirstName, string LastName)
        {
            var results = new List<CitationContact>();

            // Pre-check - Check to make sure the system setting to use the module is turned on
            var useModuleSetting = _systemSettingsData.GetIndividualSystemSetting(null, "EnableOdbcModule");
            if (useModuleSetting?.Data == null)
                return results;

            var shouldUseModule = (useModuleSetting.Data.ToLower() == "true");
            if (!shouldUseModule)
                return results;

            // DSN is sent empty, and first name, last name and ID go straight into the query
            // string. A blank ID selects the multi-row search branch when parsing.
            var webserviceURI = string.Format("/api/ODBCConnector/?DSN={0}&Firstname={1}&Lastname={2}&ID={3}", string.Empty, FirstName, LastName, ID);
            results = await GetODBCDataForContact(ID, webserviceURI, results);

            return results;
        }

		/// <summary>
		/// CreateAsync is called with a null body and its response is ignored. Failures are logged
		/// and rethrown, unlike the lookups. With entity 12, tracking number 345 and no vehicle,
		/// the route is "/api/entity/12/copytoreport/345?ownedVehicleId=", since a null int?
		/// formats as empty text.
		/// </summary>
		public async Task CopyEntityToReportAsync(int vehicleOwnerEntityId, int trackingNumber, int? ownedVehicleId = default)
		{
			try
			{
				var webserviceURI = $"/api/entity/{vehicleOwnerEntityId}/copytoreport/{trackingNumber}?ownedVehicleId={ownedVehicleId}";
				var httpResponseMessage = await _dataClient.CreateAsync<HttpResponseMessage>(webserviceURI, null);
			}
			catch (Exception e)
			{
				Logger.Log(e);
				throw;
			}
		}

		/// <summary>
		/// The report GUIDs replace {0} as an IN test on fk_Report, and inactive contacts are
		/// excluded.
		/// </summary>
		private PullOperation GetContactPullOperation(Type dependOn = null, string dependOnProperty = null)
        {
            return new PullOperation()
            {
                DataType = typeof(Contact),
                FilterExpression = "{0} and IsInactive = False",
                FilterReplacement = new InOperatorFilterReplacement("fk_Report", typeof(Guid)),
                DependOn = dependOn,
                DependOnProperty = dependOnProperty
            };
        }

        /// <summary>
        /// The contact IDs replace {0} as an IN test on fk_Entity. The parentheses keep that test
        /// grouped before the IsInactive clause. The address operation below is built the same way.
        /// </summary>
        private PullOperation GetContactPhonePullOperation()
        {
            return new PullOperation()
            {
                DataType = typeof(ContactPhone),
                FilterExpression = "({0}) and IsInactive = False",
                DependOn = typeof(Contact),
                DependOnProperty = "ContactId",
                FilterReplacement = new InOperatorFilterReplacement("fk_Entity", typeof(int)),
            };
        }

        private PullOperation GetContactAddressPullOperation()
        {
            return new PullOperation()
            {
                DataType = typeof(ContactAddress),
                FilterExpression = "({0}) and IsInactive = False",
                DependOn = typeof(Contact),
                DependOnProperty = "ContactId",
                FilterReplacement = new InOperatorFilterReplacement("fk_Entity", typeof(int)),
            };
        }

        /// <summary>
        /// Digital media is linked through ParentId, so the contact IDs are matched as strings
        /// rather than ints.
        /// </summary>
        private PullOperation GetContactDigitalMediaPullOperation()
        {
            return new PullOperation()
            {
                DataType = typeof(ContactDigitalMedia),
                FilterExpression = "({0}) and IsInactive = False",
                DependOn = typeof(Contact),
                DependOnProperty = "ContactId",
                FilterReplacement = new InOperatorFilterReplacement("ParentId", typeof(string)),
            };
        }

        /// <summary>
        /// An empty or null ID list returns without a pull. A failure logs with this table's filter
        /// and rethrows, so PullContact's WhenAll sees it. The address and media pulls below follow
        /// the same pattern.
        /// </summary>
        private async Task PullContactPhone(string syncKey, List<int> contactIdList, bool shouldIgnoreDelta = false)
        {
            if (contactIdList == null || contactIdList.Count == 0)
            {
                return;
            }

            var contactPhonePullOperation = GetContactPhonePullOperation();
            var query = contactPhonePullOperation.CreateSyncQueryOptions(contactIdList.Cast<object>());

            try
            {
                var contactPhoneTable = _cacheManager.GetOfflineSyncTable<ContactPhone>();
                await contactPhoneTable.PullAsync(syncKey, query, shouldIgnoreDelta);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from ContactPhoneTable, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        private async Task PullContactAddress(string syncKey, List<int> contactIdList, bool shouldIgnoreDelta = false)
        {
            if (contactIdList == null || contactIdList.Count == 0)
            {
                return;
            }

            var contactAddressPullOperation = GetContactAddressPullOperation();
            var query = contactAddressPullOperation.CreateSyncQueryOptions(contactIdList.Cast<object>());

            try
            {
                var contactAddressTable = _cacheManager.GetOfflineSyncTable<ContactAddress>();
                await contactAddressTable.PullAsync(syncKey, query, shouldIgnoreDelta);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from ContactAddressTable, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        private async Task PullContactDigitalMedia(string syncKey, List<int> contactIdList, bool shouldIgnoreDelta = false)
        {
            if (contactIdList == null || contactIdList.Count == 0)
            {
                return;
            }

            var contactDigitalMediaPullOperation = GetContactDigitalMediaPullOperation();
            var query = contactDigitalMediaPullOperation.CreateSyncQueryOptions(contactIdList.Cast<object>());

            try
            {
                var contactDigitalMediaTable = _cacheManager.GetOfflineSyncTable<ContactDigitalMedia>();
                await contactDigitalMediaTable.PullAsync(syncKey, query, shouldIgnoreDelta);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from ContactDigitalMediaTable, expression: '{query.FilterExpression}'", e));
                throw;
            }
        }

        /// <summary>
        /// A failed call is turned into an empty response with its errors filled in. The method
        /// then returns the list unchanged, so the caller sees no results rather than an exception.
        /// Only the first result's dataXML is parsed.
        /// </summary>
        private async Task<List<CitationContact>> GetODBCDataForContact(string ID, string webserviceURI, List<CitationContact> results)
        {
            ResponseDTO<ODBCData> response = null;

            try
            {
                response = await _dataClient.GetAsync<ResponseDTO<ODBCData>>(webserviceURI, true);
            }
            catch (Exception ex)
            {
                response = new ResponseDTO<ODBCData>();
                response.populateResponseErrors(ex);
            }

            if (response != null && response.Results != null && response.Results.Count > 0)
            {
                System.IO.TextReader tr = new System.IO.StringReader(response.Results[0].dataXML);
                var doc = XDocument.Load(tr);
                // The empty namespace makes element lookups match unqualified element names in the
                // payload.
                XNamespace ns = string.Empty;

                // A blank ID means a name search returning many Table1 rows. Any other ID means a
                // single-person detail document handled by GetODBCContact.
                if (string.IsNullOrWhiteSpace(ID))
                {
                    foreach (var item in doc.Root.Elements(ns + "Table1"))
                    {
                        // _x0020_ is the XML-encoded space in column names such as "First Name". A
                        // missing element casts to a null string.
                        var FirstName = (string)item.Element(ns + "First_x0020_Name");
                        var MiddleName = (string)item.Element(ns + "Middle_x0020_Name");
                        var LastName = (string)item.Element(ns + "Last_x0020_Name");

                        var DOB = (string)item.Element(ns + "DateOfBirth");
                        DateTime DateOfBirth;
                        // A missing or unparsable date leaves DateOfBirth at DateTime.MinValue,
                        // which IsDateOfBirthSet treats as unset.
                        DateTime.TryParse(DOB, out DateOfBirth);
                        var ODBCContactId = (string)item.Element(ns + "pk_id");

                        // Names are uppercased and trimmed, and missing ones stay null. RecordDate
                        // is the current local time.
                        results.Add(new CitationContact()
                        {
                            FirstName = FirstName != null ? FirstName.ToUpper().Trim() : null,
                            MiddleName = MiddleName != null ? MiddleName.ToUpper().Trim() : null,
                            LastName = LastName != null ? LastName.ToUpper().Trim() : null,
                            DateOfBirth = DateOfBirth,
                            ODBCContactId = ODBCContactId,
                            RecordDate = DateTime.Now
                        });
                    }
                }
                else
                {
                    GetODBCContact(ID, results, doc);
                }
            }

            return results;
        }

        /// <summary>
        /// Expects PersonMain, Address and Phone elements under the root. If any is missing, the
        /// following Element call on null throws. The ODBC ID becomes ODBCContactId, and exactly
        /// one contact is added to results.
        /// </summary>
        private void GetODBCContact(string ID, List<CitationContact> results, XDocument doc)
        {
            XNamespace ns = string.Empty;
            var personMain = doc.Root.Element(ns + "PersonMain");

            var FirstName = (string)personMain.Element(ns + "FirstName");
            var MiddleName = (string)personMain.Element(ns + "MiddleName");
            var LastName = (string)personMain.Element(ns + "LastName");

            var DOB = (string)personMain.Element(ns + "DateOfBirth");
            DateTime DateOfBirth;
            DateTime.TryParse(DOB, out DateOfBirth);
            var SSNumber = (string)personMain.Element(ns + "SSNumber");
            // A missing or non-numeric Gender leaves genderId at 0.
            int.TryParse((string)personMain.Element(ns + "Gender"), out var genderId);

            var contact = new CitationContact()
            {
                FirstName = FirstName != null ? FirstName.ToUpper().Trim() : null,
                MiddleName = MiddleName != null ? MiddleName.ToUpper().Trim() : null,
                LastName = LastName != null ? LastName.ToUpper().Trim() : null,
                DateOfBirth = DateOfBirth,
                SSNumber = SSNumber,
                ODBCContactId = ID,
                GenderId = genderId,
                RecordDate = DateTime.Now
            };

            // Addresses
            var addresses = new List<EntityAddress>();
            var address = doc.Root.Element(ns + "Address");
            var street = (string)address.Element(ns + "StreetName");
            var streetNum = (string)address.Element(ns + "StreetNumber");
            var city = (string)address.Element(ns + "City");
            var state = (string)address.Element(ns + "State");
            var zip = (string)address.Element(ns + "Zip");
            // An address is added only when at least one part is non-blank, so Addresses holds
            // zero or one item. Parts are uppercased and stamped with the current user's ID and
            // the current Unix time.
            if (!string.IsNullOrWhiteSpace(streetNum) || !string.IsNullOrWhiteSpace(street) || !string.IsNullOrWhiteSpace(city) || !string.IsNullOrWhiteSpace(state) || !string.IsNullOrWhiteSpace(zip))
            {
                addresses.Add(new EntityAddress()
                {
                    StreetName = street?.ToUpper(),
                    StreetNumber = streetNum?.ToUpper(),
                    City = city?.ToUpper(),
                    State = state?.ToUpper(),
                    Zip = zip?.ToUpper(),
                    Recorder = _userData.GetUser().Id,
                    RecordDate = DateTime.Now.ToUnixTime().ToString()
                });
            }
            contact.Addresses = addresses;

            // Phone Number
            var phoneNumbers = new List<EntityPhone>();
            var phone = doc.Root.Element(ns + "Phone");
            int.TryParse((string)phone.Element(ns + "PhoneType"), out var phoneType);
            var phoneNumber = (string)phone.Element(ns + "Phone");
            // A phone is added when the number is non-blank or the type is positive. A non-numeric
            // PhoneType parses to 0.
            if (!string.IsNullOrWhiteSpace(phoneNumber) || phoneType > 0)
            {
                phoneNumbers.Add(new EntityPhone()
                {
                    PhoneTypeId = phoneType,
                    PhoneNumber = phoneNumber,
                    Recorder = _userData.GetUser().Id,
                    RecordDate = DateTime.Now.ToUnixTime().ToString()
                });
            }
            contact.PhoneNumbers = phoneNumbers;

            // Set into Collection of Contacts
            results.Add(contact);
        }

        /// <summary>
        /// Null input gives a placeholder with pk_Entity -1. Otherwise pk_Entity is not set from
        /// the master name, and IsMinor comes from the first existing entity or false when there is
        /// none.
        /// </summary>
        private Entity ConvertFromMasternameToEntity(MasterName masterName)
        {
            if (masterName == null)
                return new Entity() { pk_Entity = -1 };

            var convertedEntityDTO = new Entity
            {
                IsMinor = masterName.Entities?.Count > 0 ? masterName.Entities?[0].IsMinor : false,
                fk_MasterName = masterName.Id,
                FirstName = masterName.FirstName,
                MiddleName = masterName.MiddleName,
                LastName = masterName.LastName,
                SSNumber = masterName.SSNumber,
                fk_Age = masterName.AgeId,
                fk_Agency = masterName.AgencyId,
                Apartment = masterName.Apartment,
                BadgeNumber = masterName.BadgeNumber,
                fk_Build = masterName.BuildId,
                Business = masterName.Business,
                BusinessNumber = masterName.BusinessNumber,
                City = masterName.City,
                Clothing = masterName.Clothing,
                Country = masterName.Country,
                DateOfBirth = masterName.DateOfBirth,
                fk_Demeanor = masterName.DemeanorId,
                fk_Department = masterName.DepartmentId,
                fk_Direction = masterName.DirectionId,
                DriversLicenseNumber = masterName.DriversLicenseNumber,
                DriversLicenseState = masterName.DriversLicenseState,
                Email = masterName.Email,
                fk_EntityType = masterName.EntityTypeId,
                fk_EyeColor = masterName.EyeColorId,
                fk_Gender = masterName.GenderId,
                fk_HairColor = masterName.HairColorId,
                Height = masterName.Height,
                IsInactive = masterName.IsInactive,
                Notes = masterName.Notes,
                fk_Race = masterName.RaceId,
                RecordDate = masterName.RecordDate,
                Recorder = masterName.Recorder,
                State = masterName.State,
                Street = masterName.Street,
                StreetNumber = masterName.StreetNumber,
                fk_StreetType = masterName.StreetTypeId,
                Title = masterName.Title,
                Weight = masterName.Weight,
                ZIP = masterName.ZIP,
            };
            return convertedEntityDTO;
        }

        /// <summary>
        /// Each set foreign key is resolved to its display text through the cached dictionary of
        /// that name. A missing row leaves the text null. Race uses the dictionary named "C_Race".
        /// </summary>
        private void ConvertContactEntities(MasterName masterNameContact, ref CitationContact convertedContactDTO)
        {
            if (masterNameContact.Entities[0].fk_ContactType.HasValue)
            {
                var contactType = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(masterNameContact.Entities[0].fk_ContactType.Value, "ContactType");
                convertedContactDTO.ContactType = contactType?.Value;
            }

            if (masterNameContact.Entities[0].fk_Gender.HasValue)
            {
                var Gender = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(masterNameContact.Entities[0].fk_Gender.Value, "Gender");
                convertedContactDTO.Gender = Gender?.Value;
            }

            if (masterNameContact.Entities[0].fk_Build.HasValue)
            {
                var Build = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(masterNameContact.Entities[0].fk_Build.Value, "Build");
                convertedContactDTO.Build = Build?.Value;
            }

            if (masterNameContact.Entities[0].fk_Age.HasValue)
            {
                var Age = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(masterNameContact.Entities[0].fk_Age.Value, "Age");
                convertedContactDTO.ApproxAge = Age?.Value;
            }

            if (masterNameContact.Entities[0].fk_Demeanor.HasValue)
            {
                var Demeanor = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(masterNameContact.Entities[0].fk_Demeanor.Value, "Demeanor");
                convertedContactDTO.Demeanor = Demeanor?.Value;
            }

            if (masterNameContact.Entities[0].fk_HairColor.HasValue)
            {
                var HairColor = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(masterNameContact.Entities[0].fk_HairColor.Value, "HairColor");
                convertedContactDTO.HairColor = HairColor?.Value;
            }

            if (masterNameContact.Entities[0].fk_Race.HasValue)
            {
                var RaceEthnicity = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(masterNameContact.Entities[0].fk_Race.Value, "C_Race");
                convertedContactDTO.RaceEthnicity = RaceEthnicity?.Value;
            }

            if (masterNameContact.Entities[0].fk_EyeColor.HasValue)
            {
                var EyeColor = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(masterNameContact.Entities[0].fk_EyeColor.Value, "EyeColor");
                convertedContactDTO.EyeColor = EyeColor?.Value;
            }

            // Only non-empty lists are filtered to active items. A null or empty list keeps the
            // value the initializer copied.
            if (!masterNameContact.Entities[0].Addresses.IsNullOrEmpty())
            {
                convertedContactDTO.Addresses = masterNameContact.Entities[0].Addresses.Where(e => e.IsInactive == false).ToList();
            }
            if (!masterNameContact.Entities[0].phones.IsNullOrEmpty())
            {
                convertedContactDTO.PhoneNumbers = masterNameContact.Entities[0].phones.Where(e => e.IsInactive == false).ToList();
            }
        }

        /// <summary>
        /// Returns the very first digital media for each contact that has at least a thumbnail
        /// Will return it to the specific citation contact object
        /// </summary>
        /// <param name="citationContacts"></param>
        private async Task GetDigitalMediaForCitationContacts(List<CitationContact> citationContacts)
        {
            // Runs in two passes. The first covers contacts with EntityId > 0 and a non-null
            // digitalMedia, fetching thumbnails keyed by EntityId. The second covers contacts
            // still without media and with MasterNameId > 0, fetching by master name.
            // Dictionary.Add throws if two contacts share a key in the same pass.
            var thumbnailTaskDictionary = new Dictionary<int, Task<DigitalMediaManager>>();

            // First lets try and get thumbnails sync'd to the Entities, but just to speed things up
            foreach (var citationContact in citationContacts.Where(x => x.EntityId > 0 && x.digitalMedia != null))
            {
                thumbnailTaskDictionary.Add(citationContact.EntityId, _digitalMediaData.GetDigitalMediaManagerForThumbnailByParentIdAsync(citationContact.EntityId.ToString(), -1, (int)TELRETIA.Common.Enums.ItemType.Entity));
            }

            // Pull down the results
            await Task.WhenAll(thumbnailTaskDictionary.Values);
            foreach (var currentContact in citationContacts.Where(x => x.EntityId > 0))
            {
                // Contacts that got no task in the first pass find none here and keep their
                // current digitalMedia.
                thumbnailTaskDictionary.TryGetValue(currentContact.EntityId, out var digitalMediaManagerTask);
                // Reading Result does not block, because WhenAll has already completed every task
                // in the dictionary.
                if (digitalMediaManagerTask?.Result != null)
                {
                    currentContact.digitalMedia = digitalMediaManagerTask.Result.DigitalMediaData;
                }
            }

            // Next get the ones we couldn't find in sync
            var digitalMediaTaskDictionary = new Dictionary<int, Task<DigitalMediaManager>>();
            // Catches contacts whose first lookup found nothing, and those whose EntityId is 0 or
            // less. The > 0 test is false for a null MasterNameId, so Value below is only read
            // when set.
            foreach (var citationContact in citationContacts.Where(x => string.IsNullOrWhiteSpace(x.digitalMedia) && x.MasterNameId > 0))
            {
                digitalMediaTaskDictionary.Add(citationContact.MasterNameId.Value, _digitalMediaData.GetDigitalMediaForEntityAsync(citationContact.MasterNameId.Value, -1));
            }

            // Pull down the results
            await Task.WhenAll(digitalMediaTaskDictionary.Values);
            foreach (var currentContact in citationContacts.Where(x => string.IsNullOrWhiteSpace(x.digitalMedia) && x.MasterNameId > 0))
            {
                digitalMediaTaskDictionary.TryGetValue(currentContact.MasterNameId.Value, out var digitalMediaManagerTask);
                if (digitalMediaManagerTask?.Result != null)
                {
                    currentContact.digitalMedia = digitalMediaManagerTask.Result.DigitalMediaData;
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Age is sent only when positive, and AgeRange only together with a positive Age. The
        /// contact has already passed the guard, which may have turned null numbers into 0.
        /// </summary>
        private MasterNameRequest GetRequest(CitationContact contact, int maxRecordLimitPlusOne)
        {
            MasterNameRequest request = new MasterNameRequest
            {
                MasterName = new MasterName { RecordDate = null, Recorder = -1 },
                nameOrSSN = null,
                MaxRecordLimit = maxRecordLimitPlusOne,
                IsDriversLicenseScan = contact.IsDriversLicenseScan
            };

            if (contact.Age.GetValueOrDefault() > 0)
            {
                request.Age = contact.Age;
                if (contact.AgeRange.GetValueOrDefault() > 0)
                    request.AgeRange = contact.AgeRange;
            }

            GetRequestMasterName(contact, request);

            return request;
        }

        /// <summary>
        /// Each criterion is added only when it carries a value, and each range only together with
        /// its base value. With Height 70 and HeightRange 0, only Height is sent.
        /// </summary>
        private void GetRequestMasterName(CitationContact contact, MasterNameRequest request)
        {
            if (contact.Height.GetValueOrDefault() > 0)
            {
                request.MasterName.Height = contact.Height;
                if (contact.HeightRange.GetValueOrDefault() > 0)
                    request.HeightRange = contact.HeightRange;
            }

            if (contact.Weight.GetValueOrDefault() > decimal.Zero)
            {
                request.MasterName.Weight = contact.Weight;
                if (contact.WeightRange.GetValueOrDefault() > 0)
                    request.WeightRange = contact.WeightRange;
            }

            if (!String.IsNullOrWhiteSpace(contact.FirstName))
            {
                request.MasterName.FirstName = contact.FirstName.Trim();
            }

            if (!String.IsNullOrWhiteSpace(contact.MiddleName))
            {
                request.MasterName.MiddleName = contact.MiddleName.Trim();
            }

            if (!String.IsNullOrWhiteSpace(contact.LastName))
            {
                request.MasterName.LastName = contact.LastName.Trim();
            }

            if (!String.IsNullOrWhiteSpace(contact.SSNumber))
            {
                request.MasterName.SSNumber = contact.SSNumber.Trim();
            }

            if (!String.IsNullOrWhiteSpace(contact.DriversLicenseNumber))
            {
                request.MasterName.DriversLicenseNumber = contact.DriversLicenseNumber.Trim();
            }

            if (!String.IsNullOrWhiteSpace(contact.DriversLicenseState))
            {
                request.MasterName.DriversLicenseState = contact.DriversLicenseState.Trim();
            }

            if (IsDateOfBirthSet(contact.DateOfBirth))
            {
                // For 7 March 1985 this gives "3/7/1985". The "/" in a custom format is the
                // current culture's date separator.
                request.MasterName.DateOfBirth = contact.DateOfBirth.ToString("M/d/yyyy");
            }

            if (contact.RaceEthnicityId.GetValueOrDefault() > 0)
            {
                request.MasterName.RaceId = contact.RaceEthnicityId;
            }

            // Typically search the Gender always at least defaults
            if (contact.GenderId.GetValueOrDefault() > 0)
            {
                request.MasterName.GenderId = contact.GenderId;
            }
        }

        /// <summary>
        /// Today's date, DateTime.MinValue and 1900-01-01 all count as unset, compared by date
        /// only. For example, a default date of today is not sent as a search criterion.
        /// </summary>
        private bool IsDateOfBirthSet(DateTime dateOfBirth)
        {
            var ZERO_DATE = new DateTime(1900, 1, 1, 0, 0, 0);

            if ((dateOfBirth.Date != DateTime.Now.Date) && (dateOfBirth.Date != DateTime.MinValue.Date) && (dateOfBirth.Date != ZERO_DATE.Date))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
