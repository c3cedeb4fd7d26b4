/*
 * Fetches the change history of one property from the server across all groups and returns the
 * records together with the server's status message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class PropertyHistoryData : BaseData, IPropertyHistoryData
    {
        private readonly IDataClient _dataClient;

        public PropertyHistoryData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        public async Task<(List<PropertyHistory>, string)> GetPropertyHistoryById(int? propertyId)
        {
            // A null id returns a null list, unlike the empty list used for every other no-data
            // case.
            if (propertyId == null)
            {
                return (null, string.Empty);
            }

            try
            {
                var url = $"/api/PropertyHistory/?groupId=-1&propertyId={propertyId}";
                var responseDTO = await _dataClient.GetAsync<ResponseDTO<PropertyHistory>>(url,true);
                // The server message is passed on only when records exist; otherwise the message
                // is empty.
                if (responseDTO.Results != null && responseDTO.Results.Count > 0)
                {
                    return (responseDTO.Results, responseDTO.ResponseStatus.Message);
                }
                return (new List<PropertyHistory>(), string.Empty);
               
            }
            catch (Exception ex)
            {
                // Errors are logged and then reported the same way as an empty result.
                Logger.Log(ex);
            }

            return (new List<PropertyHistory>(), string.Empty);
        }
    }
}
