/*
 * Contract for a dynamic form detail page model. Title, field models, read-only flag and toolbar
 * items are settable, while the DynamicForm DTO, guard tour checkpoint model, parent list page
 * model and patrol id are read-only.
 */
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Portable.DTO.DynamicForms;
using System.Collections.Generic;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    public interface IDynamicFormDetailPageModel
    {
        string DynamicFormTitle { get; set; }

        ObservableRangeCollection<DynamicFormFieldModel> DynamicFormFields { get; set; }

        bool IsReadOnly { get; set; }

        IList<ToolbarItem> ToolBarItemList { get; set; }

        DynamicForm DynamicForm { get; }

        GuardTourCheckpointModel GuardTourCheckpointModel { get; }

        DynamicFormListPageModel Parent { get; }

        int GuardTourPatrolId { get; }
    }
}
