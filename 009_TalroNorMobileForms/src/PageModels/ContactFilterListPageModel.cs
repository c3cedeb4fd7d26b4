/*
 * Runs a contact search screen. The user edits a ContactFilters object in a panel that can be
 * shown or hidden. Apply turns those filters into a CitationContact query, sends it through
 * IContactData, merges the server and ODBC results, and puts them in ContactList.
 * AppliedContactFilters keeps a clone of the last applied filters so Cancel can undo later edits.
 * Selecting a row refreshes ODBC-sourced contacts by id and then opens a read-only contact page.
 * ContactFilters stays null until Init or ExecuteToggleFilterCommand calls SetDefaultFilters, and
 * the race, gender and close commands all dereference it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Resources;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.PageModels;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;



namespace TalroNor.Mobile.Forms.PageModels ;
public class ContactFilterListPageModel : TalroNorBasePageModel
{
    readonly IContactData _contactData;

     /// <summary>
     /// Bound results list. Searches refill it in place with ReplaceRange or Clear on the UI
     /// thread, so the binding keeps the same collection instance.
     /// </summary>
     ObservableRangeCollection<ContactModel> _contactList = new ObservableRangeCollection<ContactModel>();
    public ObservableRangeCollection<ContactModel> ContactList
    {
        get => _contactList;
        set
        {
            _contactList = value;
            RaisePropertyChanged();
        }
    }
    ContactModel _selectedContact;
    public ContactModel SelectedContact
    {
        get => _selectedContact;
        set
        {
            _selectedContact = value;
            // Selecting an item opens it, then clears the selection once the navigation task
            // finishes so the same row can be tapped again; the clearing is marshalled to the UI
            // thread.
            ExecuteSelectedContactCommand(_selectedContact).ContinueWith(t =>
            {
                RunOnUiThread(() =>
                {
                    if (t.IsFaulted)
                        WarningToastNotification(t.Exception.GetBaseException().Message);
                    _selectedContact = null;
                    RaisePropertyChanged();
                });
            });
            RaisePropertyChanged();
        }
    }
    public ObservableRangeCollection<AutoCompleteObject> GenderList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
    public ObservableRangeCollection<AutoCompleteObject> RaceList { get; private set; } = new ObservableRangeCollection<AutoCompleteObject>();
    /// <summary>
    /// The filters being edited in the panel. The setter raises a change notice only when
    /// object.Equals reports a different value.
    /// </summary>
    ContactFilters _contactFilters;
    public ContactFilters ContactFilters
    {
        get => _contactFilters;
        set
        {
            if (!object.Equals(_contactFilters, value))
            {
                _contactFilters = value;
                RaisePropertyChanged();
            }
        }
    }

    /// <summary>
    /// Snapshot taken on each valid Apply. It stays null until the first one, and while it is null
    /// Cancel keeps whatever the user typed.
    /// </summary>
    public ContactFilters AppliedContactFilters { get; set; }

    /// <summary>
    /// Action label for the panel. It is "Reset" while the panel is open and "Filter" after
    /// ExecuteCloseCommand collapses it.
    /// </summary>
    string _filterAction = "Reset";
    public string FilterAction
    {
        get => _filterAction;
        set
        {
            if (_filterAction != value)
            {
                _filterAction = value;
                RaisePropertyChanged();
            }
        }
    }

    bool _isFilterVisible = true;
    public bool IsFilterVisible
    {
        get => _isFilterVisible;
        set
        {
            if (_isFilterVisible != value)
            {
                _isFilterVisible = value;
                RaisePropertyChanged();
            }
        }
    }

    public int FieldDefPageId => (int)TELRETIA.Common.Enums.FieldDefPageEnum.Page.EntitySearchFull;

    public ICommand ToggleFilterCommand { get; }
    public ICommand RaceEthnicitySelectedCommand { get; }
    public ICommand GenderSelectedCommand { get; }

    public ContactFilterListPageModel(IContactData contactData)
    {
        _contactData = contactData;
        ToggleFilterCommand = GetTapCommand(ExecuteToggleFilterCommand);
        CloseCommand = GetTapCommand<string>(async (e) => await ExecuteCloseCommand(e));
        RaceEthnicitySelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteRaceEthnicitySelectedCommand);
        GenderSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteGenderSelectedCommand);
    }

    /// <summary>
    /// Starts from empty default filters, then fills the race and gender pick lists that the filter
    /// panel binds to.
    /// </summary>
    public void Init()
    {
        SetDefaultFilters();
        LoadAutoCompleteListValues(RaceList, "C_Race", -1);
        LoadAutoCompleteListValues(GenderList, "Gender", -1);
    }
    /// <summary>
    /// A hidden panel is reopened with its action set to "Reset". While the panel is visible, the
    /// same command clears every filter back to its default and leaves the panel open.
    /// </summary>
    public void ExecuteToggleFilterCommand()
    {
        if (!IsFilterVisible)
        {
            FilterAction = "Reset";
            IsFilterVisible = true;
        }
        else {
            SetDefaultFilters();
        }
    }
    public async Task ExecuteSelectedContactCommand(ContactModel selectedContact)
    {
        if (selectedContact is null)
        {
            return;
        }

        DisplayLoading("Loading...");
        try
        {
            // Rows that came from the ODBC source carry an ODBCContactId. They are re-fetched by
            // that id, and the first match replaces the tapped row. If nothing matches, the tapped
            // row itself is opened.
            if (!string.IsNullOrWhiteSpace(selectedContact.ODBCContactId))
            {
                List<CitationContact> odbcContactRecord = await _contactData.SearchContactsODBC(selectedContact.ODBCContactId, string.Empty, string.Empty);
                if (odbcContactRecord.Count > 0)
                {
                    selectedContact = odbcContactRecord[0].ToContactModel();
                }
            }
            PushPageModel<ContactReadOnlyPageModel>(selectedContact);
        }
        finally
        {
            // The loading overlay closes even when the ODBC lookup throws; the exception then
            // surfaces as the faulted task handled in SelectedContact.
            DismissLoading();
        }
    }

    /// <summary>
    /// Only the edited filter object changes here. The search is not re-run until Apply.
    /// </summary>
    public void ExecuteRaceEthnicitySelectedCommand(AutoCompleteObject selectedItem)
    {
        DisplayLoading("Loading...");
        ContactFilters.Race = selectedItem;
        DismissLoading();
    }

    public void ExecuteGenderSelectedCommand(AutoCompleteObject selectedItem)
    {
        DisplayLoading("Loading...");
        ContactFilters.Gender = selectedItem;
        DismissLoading();
    }

    /// <summary>
    /// The argument is "Cancel" or "Apply". Every path except a failed validation ends by
    /// collapsing the panel and switching the action label to "Filter".
    /// </summary>
    async Task ExecuteCloseCommand(string args)
    {
        if (args == "Cancel")
        {
            // Cancel rolls back to a clone of the applied snapshot, so later edits cannot change
            // the snapshot itself.
            if (AppliedContactFilters != null && !ContactFilters.Equals(AppliedContactFilters))
            {
                ContactFilters = AppliedContactFilters.Clone();
            }
        }
        else if (args == "Apply")
        {
            Analytics.TrackEvent("Contact Search Filters Applied");
            // An invalid Apply returns before the panel is hidden, so the user can keep editing.
            // No loading overlay has been shown yet at that point.
            if (!IsValidFilters())
            {
                WarningToastNotification(NotificationResources.WarningEnterAtLeastOneField);
                return;
            }

            // The snapshot is taken before the search runs, so it is kept even if the server call
            // then fails.
            AppliedContactFilters = ContactFilters.Clone();
            DisplayLoading("Loading...");
            try
            {
                await GetFilteredContactsFromServer();
            }
            catch (Exception ex)
            {
                // A search failure, including one from either query awaited by Task.WhenAll, is
                // shown as a toast. The panel still closes.
                WarningToastNotification(ex.Message);
            }
        }

        FilterAction = "Filter";
        IsFilterVisible = false;
        DismissLoading();
    }

    /// <summary>
    /// Builds one query from the filters and sends it to both sources at once. It merges the
    /// results, orders and trims them, and then updates ContactList on the UI thread.
    /// </summary>
    async Task GetFilteredContactsFromServer()
    {
        int maxRecordLimit = 30;

        CitationContact filteredContact = ConvertContactFiltersToCitationContact();
        List<Task> insertTasks = new List<Task>();

        // Asking for one more row than the limit lets the count check below detect overflow. For
        // example, 31 server rows trigger the info toast and are trimmed to 30.
        Task<List<CitationContact>> contactListTask = _contactData.GetContactsByMultipleOptions(filteredContact, maxRecordLimit + 1);
        insertTasks.Add(contactListTask);

        var ODBCContactTask = default(Task<List<CitationContact>>);
        // The ODBC search only takes first and last names, so it runs only when at least one of
        // them is set. Otherwise ODBCContactTask stays null and the null-conditional check below
        // skips it.
        if (!string.IsNullOrWhiteSpace(filteredContact.FirstName) || !string.IsNullOrWhiteSpace(filteredContact.LastName))
        {
            ODBCContactTask = _contactData.SearchContactsODBC(string.Empty, filteredContact.FirstName, filteredContact.LastName);
            insertTasks.Add(ODBCContactTask);
        }

        await Task.WhenAll(insertTasks);

        List<CitationContact> contactList = new List<CitationContact>();
        if (contactListTask?.Result != null && contactListTask.Result.Count > 0)
            contactList.AddRange(contactListTask.Result);
        if (ODBCContactTask?.Result != null && ODBCContactTask.Result.Count > 0)
            contactList.AddRange(ODBCContactTask.Result);

        if (contactList.Count > 0)
        {
            // OrderBy is stable, so the result is sorted by last name, and rows with the same last
            // name stay in descending ODBCContactId order.
            contactList = contactList.OrderByDescending(c => c.ODBCContactId).OrderBy(c => c.LastName).ToList();

            // The limit is applied after the ODBC rows are appended and the list is sorted, so
            // merged results from both sources share the same 30-row cap and the top rows are kept.
            if (contactList.Count > maxRecordLimit)
            {
                InfoToastNotification($"Only the top {maxRecordLimit} results were returned. Please refine your search");
                contactList = contactList.Take(maxRecordLimit).ToList();
            }

            RunOnUiThread(() =>
            {
                ContactList.ReplaceRange(contactList.Select(c => c.ToContactModel()));
            });
        }
        else
        {
            // An empty merged result shows "No Results" and clears rows left from a previous
            // search.
            WarningToastNotification("No Results");

            RunOnUiThread(() =>
            {
                ContactList.Clear();
            });
        }
    }

    /// <summary>
    /// Empty strings, zero numbers and AutoCompleteObject.Default are the values that
    /// IsValidFilters and ConvertContactFiltersToCitationContact treat as unset.
    /// </summary>
    void SetDefaultFilters()
    {
        ContactFilters = new ContactFilters
        {
            FirstName = "",
            MiddleName = "",
            LastName = "",
            Age = 0,
            AgeRange = 0,
            Race = AutoCompleteObject.Default,
            Gender = AutoCompleteObject.Default,
            Height = 0,
            HeightRange = 0,
            Weight = 0,
            WeightRange = 0
        };
    }

    /// <summary>
    /// Passes when at least one of first, middle or last name, SSNumber, age, race, gender, weight
    /// or height is set. A range value on its own does not count.
    /// </summary>
    bool IsValidFilters()
    {
        if (string.IsNullOrWhiteSpace(ContactFilters.FirstName)
            && string.IsNullOrWhiteSpace(ContactFilters.MiddleName)
            && string.IsNullOrWhiteSpace(ContactFilters.LastName)
            && ContactFilters.Age <= 0
            && string.IsNullOrWhiteSpace(ContactFilters.SSNumber)
            && ContactFilters.Race.AutoCompleteObjectId <= 0
            && ContactFilters.Gender.AutoCompleteObjectId <= 0
            && ContactFilters.Weight <= 0.0m
            && ContactFilters.Height <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Whitespace-only text becomes null, and a pick-list id is copied only when it is positive.
    /// Unset criteria are therefore left out of the query.
    /// </summary>
    CitationContact ConvertContactFiltersToCitationContact()
    {
        var citationContact = new CitationContact
        {
            FirstName = !string.IsNullOrWhiteSpace(ContactFilters.FirstName) ? ContactFilters.FirstName : null,
            MiddleName = !string.IsNullOrWhiteSpace(ContactFilters.MiddleName) ? ContactFilters.MiddleName : null,
            LastName = !string.IsNullOrWhiteSpace(ContactFilters.LastName) ? ContactFilters.LastName : null,
            SSNumber = !string.IsNullOrWhiteSpace(ContactFilters.SSNumber) ? ContactFilters.SSNumber : null
        };

        if (ContactFilters.Race.AutoCompleteObjectId > 0)
        {
            citationContact.RaceEthnicityId = ContactFilters.Race.AutoCompleteObjectId;
        }

        if (ContactFilters.Gender.AutoCompleteObjectId > 0)
        {
            citationContact.GenderId = ContactFilters.Gender.AutoCompleteObjectId;
        }

        // A range is sent only together with its base value, and a negative range becomes 0. For
        // example, Age 30 with AgeRange -2 sends Age 30 and AgeRange 0, while Age 0 with AgeRange
        // 5 sends neither.
        if (ContactFilters.Age > 0)
        {
            citationContact.Age = ContactFilters.Age;
            citationContact.AgeRange = ContactFilters.AgeRange > 0 ? ContactFilters.AgeRange : 0;
        }

        if (ContactFilters.Height > 0)
        {
            citationContact.Height = ContactFilters.Height;
            citationContact.HeightRange = ContactFilters.HeightRange > 0 ? ContactFilters.HeightRange : 0;
        }

        if (ContactFilters.Weight > 0.0m)
        {
            citationContact.Weight = ContactFilters.Weight;
            citationContact.WeightRange = ContactFilters.WeightRange > 0 ? ContactFilters.WeightRange : 0;
        }

        return citationContact;
    }
}
