using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.DynamicForms;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// A form of a checkpoint's location, with whether it is required and filled in for one patrol
    /// checkpoint.
    /// </summary>
    public class LocationDynamicFormModel : BaseModel
    {
        public int LocationDynamicFormId { get; set; }

        public string DynamicFormTitle { get; set; }

        public bool IsRequired { get; set; }

        public bool IsCompleted { get; set; }
    }

    public static class LocationDynamicFormModelExtensions
    {
        /// <summary>
        /// Reads the form's title and the required and completed states from the guard tour cache.
        /// </summary>
        public static LocationDynamicFormModel ToLocationDynamicFormModel(this LocationDynamicForm locationDynamicForm, int guardTourPatrolId, int guardTourPatrolCheckpointId)
        {
            var guardTourData = DI.Get<IGuardTourData>();
            var dynamicForm = guardTourData.GetGuardTourScheduledCheckpointDynamicFormById(locationDynamicForm.DynamicFormId);

            return new LocationDynamicFormModel
            {
                LocationDynamicFormId = locationDynamicForm.LocationDynamicFormId,
                DynamicFormTitle = dynamicForm?.Title ?? locationDynamicForm.Name,
                IsRequired = guardTourData.IsDynamicFormRequired(locationDynamicForm, guardTourPatrolId),
                IsCompleted = guardTourData.IsDynamicFormComplete(locationDynamicForm, guardTourPatrolId, guardTourPatrolCheckpointId)
            };
        }
    }
}
