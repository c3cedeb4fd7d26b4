/*
 * Maps stored property records of a report into PropertyModel objects. Create(reportId, groupId)
 * loads the report's property rows and maps each one through Create(property, groupId). That
 * overload copies the scalar fields and then turns each dictionary id into an AutoCompleteObject
 * via the cached dictionary rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Enums;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Property;
using Property = TELRETIA.Portable.DTO.Property.Property;

namespace TalroNor.Mobile.Forms.Factories
{
    public class PropertyModelFactory : IPropertyModelFactory
    {
        private readonly IDictionaryData _dictionaryData;
        private readonly IPropertyData _propertyData;

        public PropertyModelFactory(IDictionaryData dictionaryData, IPropertyData propertyData)
        {
            _dictionaryData = dictionaryData;
            _propertyData = propertyData;
        }

        /// <summary>
        /// A null or empty result from the data layer becomes a new empty list, so this method
        /// never returns null.
        /// </summary>
        public List<PropertyModel> Create(Guid reportId, int groupId)
        {
            var propertyList = _propertyData.GetPropertyByReportId(reportId);

            if (propertyList?.Count > 0)
            {
                var reportModelList = propertyList.Select(p => Create(p, groupId)).ToList();
                return reportModelList;
            }

            return new List<PropertyModel>();
        }

        /// <summary>
        /// groupId is only stored on the model; no system setting is read for property mapping. Upc
        /// and ReferenceNo are copied into BarcodeUpc and PropertyReferenceNo.
        /// </summary>
        public PropertyModel Create(Property property, int groupId)
        {
            var propertyModel =
                new PropertyModel {
                    ReferenceId = property.ReferenceId,
                    IsCreatedOffline = property.IsCreatedOffline,
                    PropertyId = property.PropertyId,
                    ReportId = property.ReportId.ToString(),
                    GroupId = groupId,
                    IsInactive = property.IsInactive,
                    RecordDate = property.RecordDate,
                    Recorder = property.Recorder,
                    BarcodeUpc = property.Upc,
                    Value = property.Value,
                    Brand = property.Brand,
                    Damage = property.Damage,
                    IsDamaged = property.IsDamaged,
                    Description = property.Description,
                    Model = property.Model,
                    RecoveredValue = property.RecoveredValue,
                    RecoveredDate = property.RecoveredDate,
                    PropertyReferenceNo = property.ReferenceNo,
                    Quantity = property.Quantity,
                    SerialNumber = property.SerialNumber,
                    Size = property.Size,
                    Note = property.Note,
                };

            // OwnerShip is used directly as the id into the Ownership dictionary. Each of these
            // ids becomes Default when absent or not positive, and null when positive with no
            // cached row.
            propertyModel.PropertyType = SetAutoCompleteObject(property.PropertyTypeId, DictionaryName.C_PropertyType.ToString());
            propertyModel.PropertyDisposition = SetAutoCompleteObject(property.PropertyDispositionId, DictionaryName.Disposition.ToString());
            propertyModel.PropertyCategory = SetAutoCompleteObject(property.PropertyCategoryId, DictionaryName.C_PropertyCategory.ToString());
            propertyModel.OwnerShip = SetAutoCompleteObject(property.OwnerShip, DictionaryName.Ownership.ToString());
            propertyModel.PropertyColor = SetAutoCompleteObject(property.PropertyColorId, DictionaryName.C_PropertyColor.ToString());
            propertyModel.UcrPropertyCode = SetAutoCompleteObject(property.UcrPropertyCodeId, DictionaryName.C_UCRPropertyCode.ToString());

            return propertyModel;
        }

        /// <summary>
        /// For example, id 0 or null gives Default, id 5 with a cached row gives an object holding
        /// that row's Value and 5, and id 5 with no row gives null.
        /// </summary>
        private AutoCompleteObject SetAutoCompleteObject(int? dictionaryId, string dictionaryName)
        {
            if (!dictionaryId.HasValue || dictionaryId <= 0)
                return AutoCompleteObject.Default;

            var locationTypeItem = _dictionaryData.GetDictionaryRowCacheByIdAndDictionaryName(dictionaryId.Value, dictionaryName);
            return locationTypeItem != null ? new AutoCompleteObject(locationTypeItem.Value, dictionaryId.Value, "") : null;
        }
    }
}
