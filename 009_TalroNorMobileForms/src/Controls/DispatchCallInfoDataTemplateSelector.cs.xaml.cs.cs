/*
 * Picks a DataTemplate for each list item by its runtime type. A null item gets the shared empty
 * template. The four model types are tested in a fixed order, and the first match returns its
 * template. Anything else falls through to NoteTemplate.
 */
using TELRETIA.Dto;
using TELRETIA.Portable.DTO;
using System.Diagnostics.CodeAnalysis;
using TalroNor.Mobile.Forms.Models.TalroNor;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    public class DispatchCallInfoDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// This shared instance is returned for null items in place of one of the settable
        /// templates.
        /// </summary>
        public static readonly DataTemplate Empty = new DataTemplate();

        public DataTemplate DetailTemplate { get; set; }

        public DataTemplate TimesTemplate { get; set; }

        public DataTemplate ContactTemplate { get; set; }

        public DataTemplate NoteTemplate { get; set; }

        public DataTemplate SectionTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item == null) return Empty;

            var detailModel = item as DispatchCallInfoModel;
            if (detailModel != null) return DetailTemplate;

            var timesModel = item as DispatchCallInfoTimeModel;
            if (timesModel != null) return TimesTemplate;

            var contactModel = item as DispatchCallInfoContact;
            if (contactModel != null) return ContactTemplate;

            var sectionModel = item as DispatchCallInfoSectionModel;
            if (sectionModel != null) return SectionTemplate;

            // Any item not matched above gets the note template, including types that have no
            // dedicated template.
            return NoteTemplate;

        }
    }
}
