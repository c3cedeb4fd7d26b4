/*
 * Backs the note tab of a daily event and edits the Note of the record held by the parent tabbed
 * page model. Quick notes for the record's group are read from the dictionary cache on first use
 * and sorted by text. Picking one appends it to the note on a new line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Microsoft.AppCenter.Analytics;
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent
{
    public class DailyEventNotePageModel : TalroNorBasePageModel
    {
        private readonly IDictionaryData _dictionaries;
        private List<AutoCompleteObject> _quickNotesList;
        public ICommand QuickNotesSelectedCommand { get; private set; }

        public List<AutoCompleteObject> QuickNotesList
        {
            get
            {
                // The list is rebuilt whenever the cached copy is null or empty, so a group with
                // no quick notes is looked up again on every read. Ids that are not positive
                // become 0.
                if (_quickNotesList == null || _quickNotesList.Count <= 0) 
                {
                    List<DictionaryRowSQLite> quickNotesList = new List<DictionaryRowSQLite>();
                    quickNotesList.AddRange(_dictionaries.GetDictionariesCache(Parent.DailyEventModel.GroupId, "QUICKNOTES", false));

                    _quickNotesList = quickNotesList.Select(quickNote => new AutoCompleteObject(quickNote.Value, quickNote.Id > 0 ? quickNote.Id : 0)).OrderBy(x=> x.AutoCompleteObjectText).ToList();
                }
                return _quickNotesList;
            }
            set => _quickNotesList = value;
        }

        /// <summary>
        /// The previous page model must be a DailyEventTabbedPageModel; every note access goes
        /// through its DailyEventModel.
        /// </summary>
        public DailyEventTabbedPageModel Parent => (DailyEventTabbedPageModel)PreviousPageModel;

        public DailyEventNotePageModel(IDictionaryData dictionaries)
        {
            _dictionaries = dictionaries;
            QuickNotesSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteQuickNotesSelectedCommand);
        }

        public void Init()
        {
            // Starts a missing note as an empty string before any quick note is appended.
            if (Parent?.DailyEventModel?.Note == null)
            {
                Parent.DailyEventModel.Note = string.Empty;
            }
        }

        public void ExecuteQuickNotesSelectedCommand(AutoCompleteObject selectedItem)
        {
            if (selectedItem != null)
            {
                Analytics.TrackEvent("Daily Event Quick Notes Selected");
                // A newline is added only after existing non-blank text, so "Arrived" plus a quick
                // note "Left site" becomes "Arrived\nLeft site", while an empty or whitespace-only
                // note gets no leading newline.
                if (!string.IsNullOrWhiteSpace(Parent.DailyEventModel.Note))
                {
                    Parent.DailyEventModel.Note += "\n";
                }
                Parent.DailyEventModel.Note += selectedItem.AutoCompleteObjectText;
            }
        }
    }
}
