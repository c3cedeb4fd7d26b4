/*
 * Factory contract for DispatchCallInfoModel with two sources: a DispatchCallInfo DTO, or a
 * string-to-string dictionary paired with the dispatch call info data service.
 */
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using TalroNor.Mobile.Forms.Models.TalroNor;
using System.Collections.Generic;

namespace TalroNor.Mobile.Forms.Factories
{

    public interface IDispatchCallInfoFactory
    {
        DispatchCallInfoModel Create(DispatchCallInfo dispatchCallInfo);

        DispatchCallInfoModel Create(IDictionary<string, string> dispatchCallInfo,
            IDispatchCallInfoData dispatchCallInfoData);
    }
}
