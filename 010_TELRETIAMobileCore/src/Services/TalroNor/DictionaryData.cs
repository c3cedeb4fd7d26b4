/*
 * Keeps a local SQLite copy of lookup dictionaries fetched from a web API and answers lookups from
 * that copy. LoadDictionaryData empties the cached rows, fetches the mobile dictionary set and, on
 * a 404 only, fetches every dictionary instead; both responses are flattened into rows by
 * InsertDictionariesIntoCache. The static CacheStatus is shared by all instances and gates
 * reloads, so after one successful load later calls do nothing. The value and id lookups build on
 * GetDictionariesCache, which filters by dictionary name and group visibility through
 * GroupDictionaryMapping and then drops duplicate ids.
 */
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using ServiceStack;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class DictionaryData : BaseData, IDictionaryData
    {
        public const string MobileDictionaryUrl = "/api/MobileDictionary";
        public const string AllDictionariesUrl = "/api/Dictionary/?dictionaries=-1";

        private readonly IDataClient _dataClient;

        /// <summary>
        /// Static, so one status serves every instance; any value other than CompletedSuccessfully,
        /// including Started, lets the next LoadDictionaryData call clear and reload the cache.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        public DictionaryData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        public async Task LoadDictionaryData()
        {
            if (CacheStatus != CacheStatus.CompletedSuccessfully)
            {
                // Rows are deleted before any request is made, so if both requests fail the cache
                // is left empty rather than holding the previous data.
                WriteToCache(() =>
                {
                    _dataClient.OfflineDB.DeleteAll<DictionaryRowSQLite>();
                });
                CacheStatus = CacheStatus.Started;
                bool load_all = false;

                try
                {
                    var requiredDictionaries = await _dataClient.GetAsync<IEnumerable<Dictionary>>(MobileDictionaryUrl, true);

                    if (requiredDictionaries != null)
                    {
                        // InsertDictionariesIntoCache logs and swallows its own exceptions, so a
                        // failed insert still reaches the success status below.
                        InsertDictionariesIntoCache(requiredDictionaries);
                    }

                    // Also reached when the response is null, so an empty result counts as success
                    // and blocks later reloads.
                    CacheStatus = CacheStatus.CompletedSuccessfully;
                }
                catch (WebServiceException exc) when (exc.StatusCode == (int)HttpStatusCode.NotFound)
                {
                    // Only a NotFound status takes this path; CacheStatus stays at Started so the
                    // fallback request below decides the final state.
                    load_all = true;
                }
                catch (Exception exc)
                {
                    // Any other error is logged and marks the load failed without trying the
                    // fallback, so the next call retries from scratch.
                    Logger.Log(exc);

                    if (CacheStatus != CacheStatus.CompletedSuccessfully)
                    {
                        CacheStatus = CacheStatus.CompletedFailed;
                    }
                }

                // fall back to loading all dictionaries when there is no mobile dto that predefines the required dictionaries
                if (load_all)
                {
                    try
                    {
                        var allDictionaries = await _dataClient.GetAsync<IEnumerable<Dictionary>>(AllDictionariesUrl, true);

                        if (allDictionaries != null)
                        {
                            InsertDictionariesIntoCache(allDictionaries);
                        }

                        CacheStatus = CacheStatus.CompletedSuccessfully;
                    }
                    catch (Exception exc)
                    {
                        Logger.Log(exc);

                        if (CacheStatus != CacheStatus.CompletedSuccessfully)
                        {
                            CacheStatus = CacheStatus.CompletedFailed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With a dictionary name, returns that dictionary's rows (name matched case-insensitively)
        /// visible to groupId: rows with no mapping, rows mapped to that group, or rows mapped to
        /// another group and not private. Without a name, returns every cached row of every
        /// dictionary, ignoring groups and the inactive flag. Results are ordered by Value before
        /// duplicates by Id are removed.
        /// </summary>
        public List<DictionaryRowSQLite> GetDictionariesCache(int groupId = -1, string dictionaryName = "", bool includeInactive = false)
        {
            List<DictionaryRowSQLite> dictionaryRowSQLite;

            List<DictionaryRowSQLite> finalList = new List<DictionaryRowSQLite>();

            if(!string.IsNullOrWhiteSpace(dictionaryName))
            {
                var upperName = dictionaryName.ToUpper();

                if (!includeInactive)
                {

                    // Besides the visibility rule, this variant drops inactive rows and any row
                    // the given group has marked IsRemoved = 1; all three placeholders bind the
                    // upper-cased name, while groupId is written into the SQL text as an integer.
                    var query = " SELECT  D.Name, D.Id, D.Value, D.Abbreviation, D.IsInactive FROM DictionaryRowSQLite D " +
                                "  LEFT JOIN GroupDictionaryMapping GM" +
                                "  ON GM.ItemId =D.Id AND UPPER(DictionaryName) = ? " +
                                " WHERE " +
                                " (GM.GroupId IS NULL OR GM.GroupId = " + groupId.ToString() + " OR (GM.GroupId <> " + groupId.ToString() + " AND IsPrivate = 0) ) " +
                                " AND IsInactive = 0 " +
                                " AND UPPER(D.Name) = ? AND " +
                                " D.Id NOT IN (SELECT ItemId FROM GroupDictionaryMapping WHERE (IsRemoved IS NOT NULL AND ISRemoved = 1) AND UPPER(DictionaryName) = ? AND GroupId =  " + groupId.ToString() + ") ";


                    dictionaryRowSQLite = _dataClient.OfflineDB.Query<DictionaryRowSQLite>(query, upperName, upperName, upperName).OrderBy(d => d.Value).ToList();


                }
                else
                {
                    // Omits both the inactive filter and the IsRemoved exclusion, so removed or
                    // inactive items still resolve, which GetDictionaryValueFromId relies on when
                    // turning stored ids back into text.
                    var query = " SELECT  D.Name, D.Id, D.Value, D.Abbreviation, D.IsInactive FROM DictionaryRowSQLite D " +
                                "  LEFT JOIN GroupDictionaryMapping GM" +
                                "  ON GM.ItemId =D.Id AND UPPER(DictionaryName) = ? " +
                                " WHERE  ( GM.GroupId IS NULL OR GM.GroupId = " + groupId.ToString() + " OR (GM.GroupId <> " + groupId.ToString() + " AND IsPrivate = 0)  ) AND UPPER(D.Name) = ?";


                    dictionaryRowSQLite = _dataClient.OfflineDB.Query<DictionaryRowSQLite>(query, upperName, upperName).OrderBy(d => d.Value).ToList();


                }
            }
            else
            {
                dictionaryRowSQLite = _dataClient.OfflineDB.Table<DictionaryRowSQLite>().OrderBy(d => d.Value).ToList();
            }


            // The LEFT JOIN yields one row per matching mapping, so a row mapped to groups 3 and 5
            // appears twice; the first copy in Value order is kept.
            foreach (var entry in dictionaryRowSQLite)
            {
                var existing = finalList.FirstOrDefault(ent => ent.Id == entry.Id);  
                if(existing == null)
                {
                    finalList.Add(entry);
                }
            }




            return finalList;
        }

        /// <summary>
        /// A negative id returns null without querying; id 0 is still looked up. The name is
        /// compared case-sensitively here, and group mappings are not consulted.
        /// </summary>
        public DictionaryRowSQLite GetDictionaryRowCacheByIdAndDictionaryName(int dictionaryId, string dictionaryName)
        {
            DictionaryRowSQLite dictionaryRowSQLite;

            if (dictionaryId >= 0)
            {
                dictionaryRowSQLite = _dataClient.OfflineDB.Table<DictionaryRowSQLite>().FirstOrDefault(d => d.Id == dictionaryId && d.Name.Equals(dictionaryName));
            }
            else
            {
                return null;
            }

            return dictionaryRowSQLite;
        }

        /// <summary>
        /// Returns an empty string for a null, zero or negative id, or when no row matches. A null
        /// or non-positive groupId becomes -1; for example id 12 with groupId 0 searches group -1
        /// with inactive rows included.
        /// </summary>
        public string GetDictionaryValueFromId(int? id, int? groupId, string dictionaryName)
        {
            var retVal = String.Empty;

            if (id != null && id > 0)
            {
                int? lookupGroupId = -1;

                if (groupId != null && groupId > 0)
                {
                    lookupGroupId = groupId.Value;
                }

                var row = GetDictionariesCache(groupId: lookupGroupId.Value, dictionaryName: dictionaryName, includeInactive: true)
                                                .FirstOrDefault(d => d.Id == id);



                if (row != null && row.Value != null)
                {
                    retVal = row.Value;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Uses group -1 and returns the Id of the first row, in Value order, whose Value contains
        /// the text ignoring case; for "ab" against "Abbey" and "Cabin", "Abbey" wins. An empty
        /// name searches every dictionary. Returns -1 when nothing matches or the Id is not
        /// positive.
        /// </summary>
        public int GetDictionaryIdFromPartialText(string dictionaryItemPartialText, string dictionaryName, bool includeInactive = false)
        {
            var row = GetDictionariesCache(dictionaryName: dictionaryName, includeInactive: includeInactive).FirstOrDefault(d => d.Value.ToUpper().Contains(dictionaryItemPartialText.ToUpper()));
            if (row != null && row.Id > 0)
            {
                return row.Id;
            }

            return -1;
        }


        /// <summary>
        /// Same as the partial-text lookup but requires the whole Value to equal the text ignoring
        /// case.
        /// </summary>
        public int GetDictionaryIdFromTextOnly(string dictionaryItemText, string dictionaryName, bool includeInactive = false)
        {
            var row = GetDictionariesCache(dictionaryName: dictionaryName, includeInactive: includeInactive).FirstOrDefault(d => d.Value.ToUpper().Equals(dictionaryItemText.ToUpper()));
            if (row != null && row.Id > 0)
            {
                return row.Id;
            }

            return -1;
        }

        public void InsertSingleItemIntoDictionaryCache(string dictionaryName, DictionaryRow dictionaryRow)
        {

            var dictionaryRowSQLite = new DictionaryRowSQLite
            {
                Name = dictionaryName,
                Id = dictionaryRow.Id,
                Abbreviation = dictionaryRow.Abbreviation,
                IsInactive = dictionaryRow.IsInactive,
                Value = dictionaryRow.Value
            };
            // Writes straight to the database rather than through WriteToCache, replacing any row
            // that has the same primary key.
            _dataClient.OfflineDB.InsertOrReplace(dictionaryRowSQLite);

        }

        /// <summary>
        /// Builds the full row list first and inserts it in a single WriteToCache call, so an
        /// exception while building, such as a dictionary with null Rows, is logged and nothing
        /// from the batch is inserted.
        /// </summary>
        private void InsertDictionariesIntoCache(IEnumerable<Dictionary> allDictionaries)
        {
            try
            {
                var sqLiteDictionaryRows = new List<DictionaryRowSQLite>();

                foreach (var dictionary in allDictionaries)
                {
                    foreach (var row in dictionary.Rows)
                    {
                        var dictionaryRow = new DictionaryRowSQLite
                        {
                            Name = dictionary.Name,
                            Id = row.Id,
                            Abbreviation = row.Abbreviation,
                            IsInactive = row.IsInactive,
                            Value = row.Value
                        };

                        sqLiteDictionaryRows.Add(dictionaryRow);
                    }
                }

                WriteToCache(() =>
                {
                    _dataClient.OfflineDB.InsertAll(sqLiteDictionaryRows);
                });
            }
            catch (Exception exc)
            {
                Logger.Log(exc);
            }
        }

        /// <summary>
        /// Deletes every cached dictionary row directly, without going through WriteToCache.
        /// </summary>
        private void ClearTable()
        {
            _dataClient.OfflineDB.DeleteAll<DictionaryRowSQLite>();
        }
    }
}
