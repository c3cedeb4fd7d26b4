/*
 * Notes tab of an open tour. It takes the tour id, group, patrol and read-only flag from the
 * tabbed tour page model that resolved it. RefreshNotes rebuilds the list from the stored notes,
 * dropping inactive ones and formatting each time in the group's date format. Adding a note writes
 * the note and an AddedNote activity to the sync tables, clears the editor, asks the parent to
 * sync and then reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.GuardTour;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Notes tab of a tour: lists the tour's notes, newest first, and adds the officer's note to the
    /// patrol.
    /// </summary>
    public class GuardTourNotePageModel : TalroNorBasePageModel
    {
        private readonly IGuardTourData _guardTourData;
        private readonly IUserData _userData;
        private string _noteEditor;
        /// <summary>
        /// Starts empty, so the bound list shows nothing before Init.
        /// </summary>
        private List<NoteItem> _noteList = new List<NoteItem>();

        public IGuardTourTabbedPageModel Parent => (IGuardTourTabbedPageModel)PreviousPageModel;

        public string NoteEditor
        {
            get => _noteEditor;
            set
            {
                if (_noteEditor != value)
                {
                    _noteEditor = value;
                    RaisePropertyChanged(nameof(NoteEditor));
                }
            }
        }

        public List<NoteItem> NoteList
        {
            get => _noteList;
            set
            {
                _noteList = value;
                RaisePropertyChanged(nameof(NoteList));
            }
        }

        public ICommand AddNoteCommand { get; private set; }

        public GuardTourNotePageModel(IGuardTourData guardTourData, IUserData userData)
        {
            _guardTourData = guardTourData;
            _userData = userData;
            AddNoteCommand = GetTapCommandAsync(ExecuteAddNoteCommand);
        }

        public async Task Init()
        {
            await RefreshNotes();
        }

        public async Task RefreshNotes()
        {
            // Sorting uses the stored RecordDate; only the displayed timestamp is converted to
            // local time and formatted for the tour's group.
            var notes = await _guardTourData.GetGuardTourScheduleNotesByGuardTourId(Parent.GuardTourId);
            // The officer's name is looked up from the note's Recorder id.
            NoteList = notes.Where(n => !n.IsInactive)
                            .OrderByDescending(n => n.RecordDate)
                            .Select(n => new NoteItem
                            {
                                Note = n.Note,
                                Timestamp = GroupDateFormat.Format(n.RecordDate.ToLocalTime(), Parent.GuardTourGroupId),
                                Officer = _userData.GetUserFullNameById(n.Recorder)
                            }).ToList();
        }

        /// <summary>
        /// A blank note or a read-only tour adds nothing. The note and its activity are stored
        /// locally first, then the tour is synced.
        /// </summary>
        public async Task ExecuteAddNoteCommand()
        {
            // A read-only tour returns without a toast, unlike the blank-note case below.
            if (Parent.IsReadOnly)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(NoteEditor))
            {
                WarningToastNotification("Please enter a note");
                return;
            }

            Analytics.TrackEvent("Guard Tour Add Note Tapped");

            // The note is tied both to the patrol and to the tour's schedule id, and its
            // RecordDate is in UTC.
            var note = new GuardTourScheduleNote
            {
                GuardTourPatrolId = Parent.GuardTourPatrol.GuardTourPatrolId,
                GuardTourScheduleId = Parent.GuardTourId,
                Note = NoteEditor,
                Recorder = CurrentUserId,
                RecordDate = DateTime.UtcNow
            };
            await _guardTourData.GetSyncTable<GuardTourScheduleNote>().InsertAsync(note);
            // Inserted after the note so the activity carries the note's id as it stands after
            // that insert.
            await _guardTourData.GetSyncTable<GuardTourPatrolActivity>().InsertAsync(new GuardTourPatrolActivity
            {
                ActivityType = GuardTourPatrolActivityType.AddedNote,
                GuardTourPatrolId = Parent.GuardTourPatrol.GuardTourPatrolId,
                GuardTourScheduleNoteId = note.GuardTourScheduleNoteId,
                Recorder = CurrentUserId,
                RecordDate = DateTime.UtcNow,
                Detail = "NOTE ADDED"
            });

            // Parent.Sync pushes the new rows when online and reloads the patrol. The notes are
            // reloaded after it, so the list reflects the synced data.
            NoteEditor = string.Empty;
            await Parent.Sync();
            await RefreshNotes();
        }

        /// <summary>
        /// One row of the notes list.
        /// </summary>
        public class NoteItem
        {
            public string Note { get; set; }

            public string Timestamp { get; set; }

            public string Officer { get; set; }
        }
    }
}
