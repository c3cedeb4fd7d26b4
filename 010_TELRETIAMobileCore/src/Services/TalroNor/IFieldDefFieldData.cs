/*
 * Declares the field definition service, which looks up MobileFieldConfig by control id, page and
 * group, sets field definitions for a page or from a list of requests, and checks whether a field
 * can be validated.
 */
using TELRETIA.Common;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Portable.DTO;
using ServiceStack.Text;
using System.Collections.Generic;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface IFieldDefFieldData : IBaseData
    {
        bool HasBatchSupport { get; }
        MobileFieldConfig GetMobileFieldConfigByIdFromCache(string fieldControlId, int pageId, int groupId);
        /// <summary>
        /// Same lookup as the overload above, with a defaultText argument added.
        /// </summary>
        MobileFieldConfig GetMobileFieldConfigByIdFromCache(string fieldControlId, int pageId, int groupId, string defaultText);
        void SetFieldDefFields(int pageId, int groupId, bool isForMobile = true);
        void SetFieldDefFields(List<FieldDefFieldRequest> fieldDefFieldRequests);
        bool CanValidateField(MobileFieldConfig mobileFieldConfig);
    }
}
