/*
 * Shows the contacts belonging to the report held by the parent tabbed page. Parent is the
 * previous page model cast to IReportTabbedPageModel. Init reads the group, report number and
 * contact list from Parent's ReportModel, so it needs that parent. Init also subscribes to group
 * and report-model changes, which keep the tab name and list in step. Tapping a contact opens
 * ContactTabbedPageModel for it. Add builds a new contact for the current report and group through
 * IContactModelFactory and opens the same page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;




namespace TalroNor.Mobile.Forms.PageModels ;
public class ContactListPageModel : TalroNorBasePageModel
{
    readonly ISubReportTypeData _subReportTypeData;
    readonly IContactModelFactory _contactModelFactory;

    int _groupId;
    public int GroupId
    {
        get => _groupId;
        set
        {
            if (_groupId != value)
            {
                _groupId = value;
                RaisePropertyChanged();
            }
        }
    }

    string _groupName;
    public string GroupName
    {
        get => _groupName;
        set
        {
            if (_groupName != value)
            {
                _groupName = value;
                RaisePropertyChanged();
            }
        }
    }

    string _reportNumber;
    public string ReportNumber
    {
        get => _reportNumber;
        set
        {
            if (_reportNumber != value)
            {
                _reportNumber = value;
                RaisePropertyChanged();
            }
        }
    }

    string _contactListTabName;
    public string ContactListTabName
    {
        get => _contactListTabName;
        set
        {
            if (_contactListTabName != value)
            {
                _contactListTabName = value;
                RaisePropertyChanged();
            }
        }
    }

    public int FieldDefPageId => (int)TELRETIA.Common.Enums.FieldDefPageEnum.Page.EntityContactSingle;

    public ICommand AddContactCommand { get; private set; }
    public ICommand ContactClickedCommand { get; private set; }

    ObservableRangeCollection<ContactModel> _contactList = new ObservableRangeCollection<ContactModel>();
    public ObservableRangeCollection<ContactModel> ContactList
    {
        get => _contactList;
        set
        {
            if (_contactList != value)
            {
                _contactList = value;
                RaisePropertyChanged();
            }
        }
    }

    /// <summary>
    /// Both properties resolve Parent on each read. Parent is null when the previous page model is
    /// not an IReportTabbedPageModel.
    /// </summary>
    public IReportModel ReportModel => Parent.ReportModel;

    public virtual IReportTabbedPageModel Parent => PreviousPageModel as IReportTabbedPageModel;


    public ContactListPageModel(
       ISubReportTypeData subReportTypeData,
       IContactModelFactory contactModelFactory)
    {
        _subReportTypeData = subReportTypeData;
        _contactModelFactory = contactModelFactory;

        AddContactCommand = GetTapCommandAsync(ExecuteAddContactCommand);

        ContactClickedCommand = GetTapCommandAsync<ContactModel>(ExecuteContactClickedCommand);
    }

    public void Init()
    {
        SetGroupAndTabName();

        // ContactList is the report model's own Contacts collection rather than a copy, so changes
        // made through the report appear here.
        ContactList = Parent.ReportModel.Contacts;
        Parent.ReportModel.GroupChanged += HandleGroupChanged;
        Parent.ReportModelChanged += HandleReportModelChanged;
    }

    void SetGroupAndTabName()
    {
        GroupId = Parent.ReportModel.GroupId;
        GroupName = Parent.ReportModel.GroupName;
        ReportNumber = Parent.ReportModel.ReportNumber;

        // When the cached sub-report type lookup returns null, the label falls back to the default
        // "Contact" sub-report type.
        var subReportType = _subReportTypeData.GetSubReportTypeByIdFromCache(1000, (int)Parent.ReportModel.ReportType, GroupId)
            ?? _subReportTypeData.DefaultSubReportType("Contact");

        // Labels longer than the limit are cut so that, with the ellipsis, they fit it exactly.
        // For example, a 15-character label on a phone becomes its first 9 characters plus "...",
        // 12 in all.
        var maxStringLen = Device.Idiom == TargetIdiom.Phone ? 12 : 18;
        ContactListTabName = subReportType.CustomLabel.Length > maxStringLen
            ? $"{subReportType.CustomLabel.Substring(0, maxStringLen - 3)}..." //3 = "..."
            : subReportType.CustomLabel;
    }

    /// <summary>
    /// The parent may swap in a new report model. This refreshes the report number and contact list
    /// from it and subscribes to GroupChanged on the new model.
    /// </summary>
    void HandleReportModelChanged(object sender, System.EventArgs e)
    {
        ReportNumber = Parent.ReportModel.ReportNumber;
        ContactList = Parent.ReportModel.Contacts;

        Parent.ReportModel.GroupChanged += HandleGroupChanged;
    }

    /// <summary>
    /// After the group changes, the tab label is rebuilt, and every contact's type is cleared to
    /// its default, null id and empty text.
    /// </summary>
    void HandleGroupChanged(object sender, EventArgs e)
    {
        SetGroupAndTabName();

        if (ContactList?.Count > 0)
        {
            foreach (var contact in ContactList)
            {
                contact.ContactType = Common.Mobile.Forms.Controls.AutoCompleteObject.Default;
                contact.ContactTypeId = null;
                contact.ContactTypeText = string.Empty;
            }
        }
    }

    async Task ExecuteContactClickedCommand(ContactModel contact)
    {
        if (contact is not null)
        {
            await PushPageModelAsync<ContactTabbedPageModel>(contact);
        }
    }

    /// <summary>
    /// The new contact is tied to the current report by ReportId, with the current user as
    /// recorder. Guid.Parse throws if ReportModel.ReportId is not a GUID string.
    /// </summary>
    public async Task ExecuteAddContactCommand()
    {
        Analytics.TrackEvent("Contact Add Tapped");

        var contactDTO = new TELRETIA.Portable.DTO.Contact.Contact
        {
           ReportId = Guid.Parse(ReportModel.ReportId),
           Recorder = CurrentUserId
        };

        var contactModel = _contactModelFactory.Create(contactDTO, GroupId);
        await PushPageModelAsync<ContactTabbedPageModel>(contactModel);

    }
}
