/*
 * Caches field definitions and their group mappings in the offline database per page and group
 * pair, and builds mobile field settings from that cache. A FieldDefUseGroupMapping row marks a
 * pair as already fetched. Both SetFieldDefFields overloads check that marker and insert it before
 * calling the server, one pair per request or many in one batch request. Reads go only to the
 * local tables, so they return cached results only after a SetFieldDefFields call has stored them.
 * Whether the batch endpoint exists is probed lazily and kept until ClearFeatureFlags resets it.
 */
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Mobile.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class FieldDefFieldData : BaseData, IFieldDefFieldData
    {
        private readonly IDataClient _dataClient;
        /// <summary>
        /// Null means not yet probed; true or false is the cached probe result.
        /// </summary>
        private bool? _hasBatchSupport;

        public bool HasBatchSupport
        {
            get
            {
                // The first read makes a network call; later reads reuse the stored value.
                if (!_hasBatchSupport.HasValue)
                    CheckHasBatchSupport();

                return _hasBatchSupport.GetValueOrDefault();
            }
        }

        public FieldDefFieldData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        public void SetFieldDefFields(int pageId, int groupId, bool isForMobile = true)
        {
            var areFieldsSet = _dataClient.OfflineDB.Table<FieldDefUseGroupMapping>().Where(f => f.PageId == pageId && f.GroupId == groupId).ToList();
            if (areFieldsSet != null && areFieldsSet.Count > 0)
            {
                return;
            }

            var mapping = new FieldDefUseGroupMapping() { GroupId = groupId, PageId = pageId };
            // The marker is written before the fetch, so if the fetch fails or returns nothing the
            // pair still counts as set and later calls return early.
            WriteToCache(() => _dataClient.OfflineDB.Insert(mapping));

            var fields = GetFieldsByFieldIds(pageId, groupId, isForMobile);

            foreach (var field in fields.Where(field => field.FieldDefGroupMappings != null && field.FieldDefGroupMappings.Count > 0))
            {
                // Group mappings are written before the fields themselves.
                WriteToCache(() => _dataClient.OfflineDB.InsertOrReplaceAll(field.FieldDefGroupMappings, true));
            }

            WriteToCache(() => _dataClient.OfflineDB.InsertOrReplaceAll(fields, true));
        }

        public void SetFieldDefFields(List<FieldDefFieldRequest> fieldDefFieldRequests)
        {
            var fieldDefFieldRequestsToBeCalled = new List<FieldDefFieldRequest>();
            var FieldDefUseGroupMappingToInsert = new List<FieldDefUseGroupMapping>();

            foreach (var fieldDefRequest in fieldDefFieldRequests)
            {
                // One local lookup per request; only pairs without a marker are sent to the
                // server.
                var fieldDefUseMappings = _dataClient.OfflineDB.Table<FieldDefUseGroupMapping>().Any(f => f.PageId == fieldDefRequest.PageId && f.GroupId == fieldDefRequest.GroupId);
                if (!fieldDefUseMappings)
                {
                    fieldDefFieldRequestsToBeCalled.Add(fieldDefRequest);
                    var mapping = new FieldDefUseGroupMapping() { GroupId = fieldDefRequest.GroupId, PageId = fieldDefRequest.PageId };
                    FieldDefUseGroupMappingToInsert.Add(mapping);
                }
            }

            if (FieldDefUseGroupMappingToInsert.Count > 0)
            {
                // Markers for all new pairs are stored before the batch call, so a failed batch
                // leaves those pairs marked.
                WriteToCache(() => _dataClient.OfflineDB.InsertAll(FieldDefUseGroupMappingToInsert, true));
            }

            if (fieldDefFieldRequestsToBeCalled.Count == 0)
            {
                return;
            }

            try
            {
                // Consolidating into one db update call.
                var batchFieldsResponse = _dataClient.Create<ResponseDTO<(List<FieldDefFieldRequest>, List<List<FieldDefField>>)>>("/api/FieldDefField/GetBatch", fieldDefFieldRequestsToBeCalled);

                // Item2 holds one field list per request; the lists are flattened into a single
                // sequence.
                if (batchFieldsResponse != null && batchFieldsResponse.Result.Item2 != null && batchFieldsResponse.Result.Item2.Count > 0)
                {
                    var fields = batchFieldsResponse.Result.Item2?.SelectMany(x => x);

                    if (fields == null || !fields.Any())
                        return;

                    var fieldMappings = fields.Where(x => x.FieldDefGroupMappings?.Count > 0).SelectMany(x => x.FieldDefGroupMappings);

                    // Both writes happen in a single WriteToCache call, mappings first, then
                    // fields.
                    WriteToCache(() =>
                    {
                        if (fieldMappings?.Any() is true)
                            _dataClient.OfflineDB.InsertOrReplaceAll(fieldMappings, true);

                        _dataClient.OfflineDB.InsertOrReplaceAll(fields, true);
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        public override void ClearFeatureFlags()
        {
            base.ClearFeatureFlags();
            // Forces the next HasBatchSupport read to probe the endpoint again.
            _hasBatchSupport = null;
        }

        private void CheckHasBatchSupport()
        {
            try
            {
                // Posts a null body; any non-null response counts as support, and any exception
                // counts as none.
                var checkEndpoint = _dataClient.Create<ResponseDTO<Dictionary<FieldDefFieldRequest, List<FieldDefField>>>>("/api/FieldDefField/GetBatch", null);
                _hasBatchSupport = checkEndpoint != null;
            }
            catch (Exception)
            {
                _hasBatchSupport = false;
            }
        }

        private List<FieldDefField> GetFieldsByFieldIds(int pageId, int groupId, bool isForMobile = true)
        {
            ResponseDTO<FieldDefField> _listResult = null;
            try
            {
                var url = $"/api/FieldDefField?pageId={pageId}&groupId={groupId}&isForMobile={isForMobile}";
                _listResult = _dataClient.Get<ResponseDTO<FieldDefField>>(url, true);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            // Never returns null: an error or empty result gives a new empty list.
            return _listResult != null && _listResult.Results.Count > 0 ? _listResult.Results : new List<FieldDefField>();
        }

        public MobileFieldConfig GetMobileFieldConfigByIdFromCache(string fieldControlId, int pageId, int groupId)
        {
            // Matches on page and control ID only; if several rows match, the first is used.
            var fieldDefFieldResults = _dataClient.OfflineDB.Table<FieldDefField>().Where(f => f.FieldDefPageId == pageId && f.ControlId == fieldControlId).ToList();
            if (fieldDefFieldResults == null || fieldDefFieldResults.Count < 1)
            {
                return null;
            }
            var fieldDefField = fieldDefFieldResults.First();

            // A mapping for this group and field overrides the label, visibility and required
            // flag.
            var fieldMappingResults = _dataClient.OfflineDB.Table<FieldDefGroupMapping>().Where(g => g.GroupId == groupId && g.FieldDefFieldId == fieldDefField.Id).ToList();
            if (fieldMappingResults != null && fieldMappingResults.Count > 0)
            {
                var fieldMapping = fieldMappingResults.First();

                return new MobileFieldConfig
                {
                    Name = fieldMapping.CustomLabel,
                    IsVisible = fieldMapping.IsMobileVisible,
                    IsRequired = fieldMapping.IsMobileRequired,
                    FieldDefFieldId = fieldDefField.Id
                };
            }

            // Without a group mapping, the field's display name is used, visible and not required.
            return new MobileFieldConfig
            {
                Name = fieldDefField.DisplayName,
                IsVisible = true,
                IsRequired = false,
                FieldDefFieldId = fieldDefField.Id
            };
        }

        public MobileFieldConfig GetMobileFieldConfigByIdFromCache(string fieldControlId, int pageId, int groupId, string defaultText)
        {
            var mobilefieldConfig = GetMobileFieldConfigByIdFromCache(fieldControlId, pageId, groupId);
            if (mobilefieldConfig != null)
            {
                return mobilefieldConfig;
            }
            else
            {
                // Used only when no field with this control ID is cached for the page.
                return MobileFieldConfig.DefaultConfig(defaultText, fieldControlId);
            }
        }

        public bool CanValidateField(MobileFieldConfig mobileFieldConfig)
        {
            // Only fields that are both visible and required need validating; a null config throws
            // here.
            if (mobileFieldConfig.IsVisible && mobileFieldConfig.IsRequired)
                return true;

            return false;
        }
    }
}
