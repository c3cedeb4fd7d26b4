/*
 * Converts a property item between the form's model and transfer records. ToPropertyDto sends pick
 * lists as nullable ids only. ToPropertyModel rebuilds each pick list from an id and its text and
 * falls back to the default empty choice. IsPropertyOnHand and PropertyOnHandLocation are read
 * from the record into the model, but ToPropertyDto does not write them out. Both methods return
 * null for null input.
 */
using System;
using Common.Mobile.Forms.Extensions;
using TELRETIA.Portable.DTO.Property;

namespace TalroNor.Mobile.Forms.Models
{
    public static class PropertyModelExtension
    {
        /// <summary>
        /// ReportId must be a GUID string, since new Guid throws for null or unparsable text. The
        /// UPC comes from BarcodeUpc and ReferenceNo from PropertyReferenceNo. Only the UCR code
        /// lookup passes -1 to ToNullableAutoCompleteObjectId; every other pick list uses the call
        /// without an argument. No pick-list text is sent, only ids.
        /// </summary>
        public static Property ToPropertyDto(this PropertyModel propertyModel)
        {
            if (propertyModel == null)
            {
                return null;
            }

            var result = new Property
            {
                ReportId = new System.Guid(propertyModel.ReportId),
                ReferenceId = propertyModel.ReferenceId,
                PropertyId = propertyModel.PropertyId,
                IsInactive = propertyModel.IsInactive,
                RecordDate = propertyModel.RecordDate,
                Recorder = propertyModel.Recorder,
                GroupId = propertyModel.GroupId,
                Description = propertyModel.Description,
                Brand = propertyModel.Brand,
                Model = propertyModel.Model,
                Upc = propertyModel.BarcodeUpc,
                SerialNumber = propertyModel.SerialNumber,
                Size = propertyModel.Size,
                Value = propertyModel.Value,
                Quantity = propertyModel.Quantity,
                Note = propertyModel.Note,
                IsDamaged = propertyModel.IsDamaged,
                Damage = propertyModel.Damage,
                RecoveredValue = propertyModel.RecoveredValue,
                RecoveredDate = propertyModel.RecoveredDate,
                ReferenceNo = propertyModel.PropertyReferenceNo,
                PropertyDispositionId = propertyModel.PropertyDisposition.ToNullableAutoCompleteObjectId(),
                PropertyCategoryId = propertyModel.PropertyCategory.ToNullableAutoCompleteObjectId(),
                PropertyTypeId = propertyModel.PropertyType.ToNullableAutoCompleteObjectId(),
                UcrPropertyCodeId = propertyModel.UcrPropertyCode.ToNullableAutoCompleteObjectId(-1),
                PropertyColorId = propertyModel.PropertyColor.ToNullableAutoCompleteObjectId(),
                OwnerShip = propertyModel.OwnerShip.ToNullableAutoCompleteObjectId(),
                IsCreatedOffline = propertyModel.IsCreatedOffline
            };

            return result;
        }
        
        /// <summary>
        /// ReportId is turned into its string form, and a null GroupId becomes 0. All other scalar
        /// fields are copied across, with Upc becoming BarcodeUpc and ReferenceNo becoming
        /// PropertyReferenceNo.
        /// </summary>
        public static PropertyModel ToPropertyModel(this TELRETIA.Dto.Property property)
        {
            if (property == null)
            {
                return null;
            }

            // Each pick list is rebuilt only when its id is above 0, using the record's text and
            // an empty third argument, and a null id fails the comparison. For example, a
            // PropertyTypeId of 12 gives an object holding 12 and the record's PropertyType text,
            // while 0 or null gives AutoCompleteObject.Default and the text is ignored. .Value is
            // read only after the test passes, so a null id never throws.
            var result = new PropertyModel
            {
                ReportId = property.ReportId.ToString(),
                ReferenceId = property.ReferenceId,
                PropertyId = property.PropertyId,
                IsInactive = property.IsInactive,
                RecordDate = property.RecordDate,
                Recorder = property.Recorder,
                GroupId = property.GroupId ?? 0,
                Description = property.Description,
                Brand = property.Brand,
                Model = property.Model,
                BarcodeUpc = property.Upc,
                SerialNumber = property.SerialNumber,
                Size = property.Size,
                Value = property.Value,
                Quantity = property.Quantity,
                Note = property.Note,
                IsDamaged = property.IsDamaged,
                Damage = property.Damage,
                RecoveredValue = property.RecoveredValue,
                RecoveredDate = property.RecoveredDate,
                PropertyReferenceNo = property.ReferenceNo,
                IsPropertyOnHand = property.IsPropertyOnHand,
                PropertyOnHandLocation = property.PropertyOnHandLocation,
                PropertyDisposition = property.PropertyDispositionId > 0 ?
                    new Common.Mobile.Forms.Controls.AutoCompleteObject(property.PropertyDisposition, property.PropertyDispositionId.Value, "") : Common.Mobile.Forms.Controls.AutoCompleteObject.Default,
                PropertyCategory = property.PropertyCategoryId > 0 ?
                    new Common.Mobile.Forms.Controls.AutoCompleteObject(property.PropertyCategory, property.PropertyCategoryId.Value, "") : Common.Mobile.Forms.Controls.AutoCompleteObject.Default,
                PropertyType = property.PropertyTypeId > 0 ?
                    new Common.Mobile.Forms.Controls.AutoCompleteObject(property.PropertyType, property.PropertyTypeId.Value, "") : Common.Mobile.Forms.Controls.AutoCompleteObject.Default,
                UcrPropertyCode = property.UcrPropertyCodeId > 0 ?
                    new Common.Mobile.Forms.Controls.AutoCompleteObject(property.UcrPropertyCode, property.UcrPropertyCodeId.Value, "") : Common.Mobile.Forms.Controls.AutoCompleteObject.Default,
                PropertyColor = property.PropertyColorId > 0 ?
                    new Common.Mobile.Forms.Controls.AutoCompleteObject(property.PropertyColor, property.PropertyColorId.Value, "") : Common.Mobile.Forms.Controls.AutoCompleteObject.Default,
                OwnerShip = property.OwnerShipId > 0 ?
                    new Common.Mobile.Forms.Controls.AutoCompleteObject(property.OwnerShip, property.OwnerShipId.Value, "") : Common.Mobile.Forms.Controls.AutoCompleteObject.Default,
            };

            return result;
        }
    }
}
