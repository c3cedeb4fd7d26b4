/*
 * Backs the list of a contact's phone numbers inside the tabbed contact page. Init binds the list
 * to the parent contact's PhoneNumbers collection and rebinds whenever the parent reports a new
 * contact model. Tapping a row or the add command opens ContactPhoneDetailPageModel modally, with
 * either the existing element or a newly built model.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.Helpers;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class ContactPhoneListPageModel : TalroNorBasePageModel
    {
        public ObservableRangeCollection<ContactPhoneModel> ContactPhoneList
        {
            get => _contactPhoneList;
            set
            {
                if (_contactPhoneList != value)
                {
                    _contactPhoneList = value;
                    RaisePropertyChanged(nameof(ContactPhoneList));
                }
            }
        }

        /// <summary>
        /// Acts as a tap handler rather than stored state: the selected item opens the detail page,
        /// then the selection is cleared and announced as null so the same row can be tapped again.
        /// </summary>
        public ContactPhoneModel SelectedContactPhone
        {
            get => _selectedContactPhone;
            set
            {
                _selectedContactPhone = value;
                ExecuteSelectedContactPhoneCommand(_selectedContactPhone);
                _selectedContactPhone = null;
                RaisePropertyChanged(nameof(SelectedContactPhone));
            }
        }

        public ICommand AddContactPhoneCommand { get; private set; }

        /// <summary>
        /// Read from two levels up the navigation chain; the detail page reads its group id through
        /// this property.
        /// </summary>
        public int GroupId => Parent.Parent.GroupId;
        public ContactTabbedPageModel Parent => (ContactTabbedPageModel) PreviousPageModel;
        
        private ObservableRangeCollection<ContactPhoneModel> _contactPhoneList = new ObservableRangeCollection<ContactPhoneModel>();
        private ContactPhoneModel _selectedContactPhone;

        public ContactPhoneListPageModel()
        {
            AddContactPhoneCommand = GetTapCommand(async () => await ExecuteAddContactPhoneCommand());
        }

        public void Init()
        {
            // The list shares the contact's own collection instance, so additions and removals
            // made by the detail page appear here without copying.
            ContactPhoneList = Parent.ContactModel.PhoneNumbers;
            Parent.ContactModelChanged += HandleContactModelChanged;
        }

        private void HandleContactModelChanged(object sender, EventArgs e)
        {
            ContactPhoneList = Parent.ContactModel.PhoneNumbers;
        }

        public void ExecuteSelectedContactPhoneCommand(ContactPhoneModel model)
        {
            // Read-only contacts never open the editor, and a null selection is ignored.
            if (!Parent.IsReadOnly && model != null)
            {
                PushModalPageModel<ContactPhoneDetailPageModel>(model);
            }
        }

        public async Task ExecuteAddContactPhoneCommand()
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Contact Phone Add Tapped");
            
            // An unsaved contact (EntityId below 1) is saved first so the new phone gets the
            // contact's real EntityId.
            if (Parent.ContactModel.EntityId < 1)
            {
                await Parent.UpdateInsertContact();
                Parent.RefreshChanges();
            }

            var model = new ContactPhoneModel
            {
                EntityId = Parent.ContactModel.EntityId,
                PhoneType = AutoCompleteObject.Default,
                RecordDate = DateTime.Now,
                Recorder = ZenmerelMobileSession.CurrentUserId,
                ReferenceId = SequentialGuid.NewGuid(),
                PhoneNumber = string.Empty,
                Extension = string.Empty
            };
            // This model is not in PhoneNumbers, so the detail page treats it as new and appends
            // it only on save.
            PushModalPageModel<ContactPhoneDetailPageModel>(model);
        }
    }
}
