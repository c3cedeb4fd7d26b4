/*
 * Copies an EntityAddress record into a ContactAddressModel. The address type, street direction
 * and street type ids are resolved against the cached dictionary rows, so the form gets display
 * values rather than bare ids. Other fields are copied straight across, and missing ids get
 * sentinel values.
 */
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Controls;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNor.Mobile.Forms.Models;

namespace TELRETIA.Dto
{
    [ExcludeFromCodeCoverage]
    public static class EntityAddressExtensions
    {
        public static ContactAddressModel ToContactAddressModel(this EntityAddress dto, ContactAddressModel model = null)
        {
            // When a model is passed in, its fields are overwritten in place and that same
            // instance is returned.
            model = model ?? new ContactAddressModel();

            // An id of 0 becomes -1. Null SqliteId and ParentSqliteId become 0, and a null
            // EntityId becomes -1.
            model.Id = dto.EntityAddressId == 0 ? -1 : dto.EntityAddressId;
            model.SqliteId = dto.SqliteId ?? 0;
            model.ParentSqliteId = dto.ParentSqliteId ?? 0;
            model.EntityId = dto.EntityId ?? -1;
            model.AddressType = GetFromDictionary(dto.AddressTypeId, "AddressType");
            model.Apartment = dto.Apartment;
            model.City = dto.City;
            model.Country = dto.Country;
            model.State = dto.State;
            model.StreetDirection = GetFromDictionary(dto.DirectionId, "Direction");
            model.StreetName = dto.StreetName;
            model.StreetNumber = dto.StreetNumber;
            model.StreetType = GetFromDictionary(dto.StreetTypeId, "C_StreetType");
            model.Zip = dto.Zip;
            model.RecordDateString = dto.RecordDate;
            model.Recorder = dto.Recorder;
            model.PrintOnReport = dto.PrintOnReport;

            return model;
        }

        /// <summary>
        /// Returns AutoCompleteObject.Default when the id is null or the named dictionary has no
        /// row for it. Otherwise it pairs the row's text with the id and an empty third argument.
        /// </summary>
        private static AutoCompleteObject GetFromDictionary(int? dictionaryId, string dictionaryName)
        {
            if (dictionaryId.HasValue)
            {
                var dictionaryData = DI.Get<IDictionaryData>();
                var row = dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(dictionaryId.Value, dictionaryName);
                if (row != null)
                {
                    return new AutoCompleteObject(row.Value, dictionaryId.Value, "");
                }
            }
            return AutoCompleteObject.Default;
        }
    }
}
