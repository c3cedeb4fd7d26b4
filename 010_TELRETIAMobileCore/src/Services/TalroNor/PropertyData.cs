/*
 * Handles property records: it syncs them into the offline sync tables by report, gets group
 * barcodes, property thumbnails and server-side search results, and builds the pull operations
 * used for sync. Properties are pulled first, filtered on their report ids. The property ids then
 * found locally drive a second pull of property digital media, whose pull operation declares that
 * it depends on the property's PropertyId. The server helpers log failures and return null, while
 * the pull methods log the filter expression and rethrow so the sync caller sees the error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using Melberel.DataSync.Client;
using Melberel.DataSync.Core;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Property;
using PropertyDto = TELRETIA.Dto.Property;
using PropertyRequestDto = TELRETIA.Dto.PropertyRequest;
using PropertyPortableDto = TELRETIA.Portable.DTO.Property.Property;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class PropertyData : BaseData, IPropertyData
    {
        private readonly IDataClient _dataClient;
        private readonly ICacheManager _cacheManager;
        private readonly IDigitalMediaData _digitalMediaData;
        
        public const string PropertyUrl = "/api/Property/";

        public PropertyData(IDataClient dataClient,ICacheManager cacheManager, IDigitalMediaData digitalMediaData)
        {
            _dataClient = dataClient;
            _cacheManager = cacheManager;
            _digitalMediaData = digitalMediaData;
        }

        public async Task<string> GenerateBarcodeIfGroupEnabled(int groupId)
        {
            try
            {
                var url = $"{PropertyUrl}/GenerateBarCodeForGroup?groupId={groupId}";
                var result = await _dataClient.GetAsync<ResponseDTO<string>>(url, true);
                // A response whose Result is null falls through to the null return, the same as an
                // exception.
                if (result.Result != null)
                {
                    return result.Result;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return null;
        }
        
        public List<PropertyPortableDto> GetPropertyByReportId(Guid reportId)
        {
            // Reads only the local offline sync table; no server call is made.
            return _cacheManager.GetOfflineSyncTable<PropertyPortableDto>().Where(p => p.ReportId == reportId).ToList();
        }

        public PullOperation[] GetPropertyPullOperations(Type dependOn = null, string dependOnProperty = null)
        {
            // The property pull comes first and its digital media pull second, matching the
            // media's declared dependency on properties.
            return new[] { GetPropertyPullOperation(dependOn, dependOnProperty), GetPropertyDigitalMediaPullOperation() };
        }

        public async Task PullProperty(string syncKey, List<Guid> reportIdList, bool shouldIgnoreDelta = false)
        {
            // A null or empty report list leaves nothing to filter on, so no pull happens.
            if (reportIdList == null || reportIdList.Count <= 0)
            {
                return;
            }
            
            // The report ids are boxed into objects to fill the fk_Report in-filter of the
            // property pull operation.
            var query = GetPropertyPullOperation().CreateSyncQueryOptions(reportIdList.Cast<object>());

            try
            {
                var propertyTable = _cacheManager.GetOfflineSyncTable<PropertyPortableDto>();
                await propertyTable.PullAsync(syncKey, query, shouldIgnoreDelta);

                // Ids are read from the whole local property table after the pull, not only from
                // rows returned by this pull.
                var propertyIdList = await propertyTable.Select(p => p.PropertyId).ToListAsync();
                if (propertyIdList.Count > 0)
                {
                    await PullPropertyDigitalMedia(syncKey, propertyIdList, shouldIgnoreDelta);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception($"Error pulling data from PropertyTable, expression: '{query.FilterExpression}'", ex));
                // The filter expression is added to the logged exception, then the original
                // exception is rethrown.
                throw;
            }
        }

        private async Task PullPropertyDigitalMedia(string syncKey, List<int> propertyIdList, bool shouldIgnoreDelta = false)
        {
            var query = GetPropertyDigitalMediaPullOperation().CreateSyncQueryOptions(propertyIdList.Cast<object>());

            try
            {
                var propertyDigitalMediaTable = _cacheManager.GetOfflineSyncTable<PropertyDigitalMedia>();
                await propertyDigitalMediaTable.PullAsync(syncKey, query, shouldIgnoreDelta);

            }
            catch (Exception ex)
            {
                Logger.Log(new Exception($"Error pulling data from PropertyDigitalMediaTable, expression: '{query.FilterExpression}'", ex));
                throw;
            }
        }

        public async Task<string> GetPropertyDigitalMedia(int? propertyId)
        {
            var propertyImage = string.Empty;
            // This is a lifted comparison, so a null, zero or negative id skips the lookup and
            // returns an empty string.
            if (propertyId > 0)
            {
                var propertyDigitalMedia = await _digitalMediaData.GetDigitalMediaManagerForThumbnailByParentIdAsync(propertyId.ToString()); 
                if (propertyDigitalMedia != null)
                {
                    propertyImage = propertyDigitalMedia.DigitalMediaData;
                }
            }
            return propertyImage;
        }

        private PullOperation GetPropertyPullOperation(Type dependOn = null, string dependOnProperty = null)
        {
            // The {0} slot in FilterExpression is filled through the fk_Report in-operator
            // replacement, which limits the pull to active properties of the listed reports.
            return new PullOperation
            {
                DataType = typeof(PropertyPortableDto),
                FilterExpression = "({0}) and IsInactive = False",
                FilterReplacement = new InOperatorFilterReplacement("fk_Report", typeof(Guid)),
                DependOn = dependOn,
                DependOnProperty = dependOnProperty
            };
        }

        private PullOperation GetPropertyDigitalMediaPullOperation()
        {
            // ParentId is filtered as a string, while the PropertyId values collected for this
            // pull are ints.
            return new PullOperation
            {
                DataType = typeof(PropertyDigitalMedia),
                FilterExpression = "({0}) and IsInactive = False",
                DependOn = typeof(PropertyPortableDto),
                DependOnProperty = "PropertyId",
                FilterReplacement = new InOperatorFilterReplacement("ParentId", typeof(string))
            };
        }
        
        public async Task<List<PropertyDto>> GetPropertiesBySearchOptions(PropertyDto property, int maxRecordLimit, int page)
        {
            // A null search yields null, which differs from the empty list returned when the
            // server finds nothing.
            if (property == null)
            {
                return null;
            }
            
            var propertyRequest = new PropertyRequestDto() { Property = property, MaxRecordLimit = maxRecordLimit, Page = page};
            
            try
            {
                var url = PropertyUrl + "/Get";
                var response =await _dataClient.GetAsync<ResponseDTO<PropertyDto>, PropertyRequestDto>(propertyRequest, url);
                
                var listOfProperty = new List<PropertyDto>();
                // Null or empty Results leave the list empty rather than null.
                if (response.Results?.Count > 0)
                {
                    listOfProperty.AddRange(response.Results);                    
                }

                return listOfProperty;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and reported as null, like a null search.
                Logger.Log(ex);
            }

            return null;
        }
    }
}
