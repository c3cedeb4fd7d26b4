/*
 * Fetches a master contact's history through the injected data client and returns a list and
 * message pair instead of throwing.
 */
using TELRETIA.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Portable.DTO;
using Common.Mobile.Core.Utilities;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class ContactHistoryData : Bases.BaseData
    {
        private readonly Services.TalroNor.DataManagement.IDataClient _dataClient;
        public ContactHistoryData(Services.TalroNor.DataManagement.IDataClient dataClient) => _dataClient = dataClient;
        public async Task<(List<ContactHistory>, string)> GetContactHistoryById(int? masterContactId)
        {
            // A missing id gives a null list, while the other paths give an empty list, so callers
            // must handle both.
            if (!masterContactId.HasValue) return (null, string.Empty);

            try
            {
                var url = $"/api/ContactHistory/?groupId=-1&masterContactId={masterContactId}";
                var t = await _dataClient.GetAsync<ResponseDTO<ContactHistory>>(url, true);

                // The server message is kept only when results exist; null or zero results give an
                // empty list and an empty message.
                if (t.Results?.Count > 0) return (t.Results, t.ResponseStatus.Message);
                else return (new List<ContactHistory>(), string.Empty);
            }
            catch (Exception ex)
            {
                // If we fail in anyway, just return the default value and log the error.
                Logger.Log(ex);
                // Any exception, including a null response or status, ends up here as an empty
                // list.
                return (new List<ContactHistory>(), string.Empty);
            }
        }
    }
}
