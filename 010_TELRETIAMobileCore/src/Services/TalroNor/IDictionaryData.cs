/*
 * Declares the dictionary data service: cached dictionary rows read by group and dictionary name,
 * conversions between ids and text, loading, and inserting single rows.
 */
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IDictionaryData : IBaseData
    {
        /// <summary>
        /// When omitted, groupId defaults to -1, dictionaryName to an empty string and
        /// includeInactive to false.
        /// </summary>
        List<DictionaryRowSQLite> GetDictionariesCache(int groupId = -1, string dictionaryName = "", bool includeInactive = false);
        DictionaryRowSQLite GetDictionaryRowCacheByIdAndDictionaryName(int dictionaryId, string dictionaryName);
        string GetDictionaryValueFromId(int? id, int? groupId, string dictionaryName);
        int GetDictionaryIdFromPartialText(string dictionaryItemPartialText, string dictionaryName, bool includeInactive = false);
        Task LoadDictionaryData();
        int GetDictionaryIdFromTextOnly(string dictionaryItemText, string dictionaryName, bool includeInactive = false);
        /// <summary>
        /// Inserts take a DictionaryRow, while the reads return DictionaryRowSQLite.
        /// </summary>
        void InsertSingleItemIntoDictionaryCache(string dictionaryName, DictionaryRow dictionaryRow);
    }
}
