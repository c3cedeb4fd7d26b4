/*
 * Declares the contact data service. It provides sync pull operations and pulls by report Guid
 * list or by contact id, and it reads cached contacts with their phones and addresses. It also
 * searches master names and entities and turns text values into ids. Several searches return
 * CitationContact, and ConvertToContactModelUI maps a MasterName into that type.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Portable.DTO.Contact;
using Melberel.DataSync.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IContactData : IBaseData
    {
        /// <summary>
        /// Both parameters default to null, so callers may ask for operations with no dependency
        /// type or property.
        /// </summary>
        PullOperation[] GetContactPullOperations(Type dependOn = null, string dependOnProperty = null);
        Task PullContact(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false);
        Task PullContactById(int contactId, bool shouldIgnoreDelta = false);
        Contact GetContactById(int contactId);
        List<Contact> GetContactsByReportId(Guid reportId);
        List<ContactPhone> GetContactPhonesByContactId(int contactId);
        List<ContactAddress> GetContactAddressesByContactId(int contactId);
        Task<List<MasterName>> SearchMasterNamesByNameAsync(string lastName, string firstName, string middleName);
        Task<Entity> GetEntityByIdAsync(int entityId);
        CitationContact ConvertToContactModelUI(MasterName masterNameContact);
        List<Entity> GetContactByEntityId(int? entityId);
        /// <summary>
        /// The limit is named as the maximum plus one; GetMasterNamesByContactOptions takes its
        /// limit the same way.
        /// </summary>
        Task<List<CitationContact>> GetContactsByMultipleOptions(CitationContact contact, int maxRecordLimitPlusOne);
        Task<List<MasterName>> GetMasterNamesByContactOptions(CitationContact contact, int maxRecordLimitPlusOne);
        Task<List<CitationContact>> SearchContactsODBC(string ID, string FirstName, string LastName);
        /// <summary>
        /// ownedVehicleId is a nullable int that defaults to null.
        /// </summary>
        Task CopyEntityToReportAsync(int vehicleOwnerEntityId, int trackingNumber, int? ownedVehicleId = default);
        /// <summary>
        /// Each of these four lookups returns a plain int rather than a nullable one for the text
        /// value it is given.
        /// </summary>
        Task<int> GetHairColorIdByValueAsync(string hairColor);
        Task<int> GetEyeColorIdByValueAsync(string eyeColor);
        Task<int> GetGenderIdByValueAsync(string gender);
        Task<int> GetRaceIdByValueAsync(string race);
    }
}
