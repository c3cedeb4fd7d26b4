/*
 * Copies an EntityPhone record into a ContactPhoneModel, resolving the phone type id through the
 * cached "PhoneType" dictionary. A caller-supplied model is filled in place and returned.
 */
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Controls;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNor.Mobile.Forms.Models;

namespace TELRETIA.Dto
{
    [ExcludeFromCodeCoverage]
    public static class EntityPhoneExtensions
    {
        public static ContactPhoneModel ToContactPhoneModel(this EntityPhone dto, ContactPhoneModel model = null)
        {
            model = model ?? new ContactPhoneModel();

            // The conditional binds looser than ??, so 0 and null both become -1, while 7 stays 7.
            model.Id = dto.Id == 0 ? -1 : dto.Id ?? -1;
            model.EntityId = dto.EntityId ?? -1;
            model.PhoneNumber = dto.PhoneNumber;
            model.Extension = dto.Extension;
            model.PhoneType = GetFromDictionary(dto.PhoneTypeId, "PhoneType");
            model.RecordDateString = dto.RecordDate;
            model.Recorder = dto.Recorder;
            // Unlike the address mapping, the Sqlite ids are copied as they are, with no default
            // for null.
            model.SqliteId = dto.SqliteId;
            model.ParentSqliteId = dto.ParentSqliteId;

            return model;
        }

        /// <summary>
        /// Gives Default for a null id or a missing dictionary row. Otherwise it gives the row text
        /// with the id.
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
