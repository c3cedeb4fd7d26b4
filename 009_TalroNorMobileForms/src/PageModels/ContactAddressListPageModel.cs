/*
 * Shows the addresses of the contact held by the tabbed page that opened this page. It binds to
 * that contact's own Addresses collection, not a copy, so additions and restores made by
 * ContactAddressDetailPageModel appear here directly. Tapping a row or the add command opens the
 * detail page modally with an existing or a newly built model, and the model returned when it
 * closes comes back through ReverseInit. Init must run once Parent is available; it subscribes to
 * ContactModelChanged so the list rebinds when the contact model is replaced.
 */
namespace TalroNor.Mobile.Forms.PageModels
{
    using System;
    using System.Windows.Input;
    using Common.Mobile.Forms.Controls;
    using Common.Mobile.Forms.Helpers;
    using global::TalroNor.Mobile.Forms.Base;
    using global::TalroNor.Mobile.Forms.Models;
    using global::TalroNor.Mobile.Forms.Util;
    using Microsoft.AppCenter.Analytics;
    using TELRETIA.Mobile.Core.Services.TalroNor;
    using TELRETIA.Portable.DTO.Contact;
    using System.Threading.Tasks;

    public class ContactAddressListPageModel : TalroNorBasePageModel
    {
        private ObservableRangeCollection<ContactAddressModel> _contactAddressList = new ObservableRangeCollection<ContactAddressModel>();
        private ContactAddressModel _selectedContactAddress;

        public ContactTabbedPageModel Parent => PreviousPageModel as ContactTabbedPageModel;

        public ObservableRangeCollection<ContactAddressModel> ContactAddressList
        {
            get { return _contactAddressList; }
            set
            {
                if (_contactAddressList != value)
                {
                    _contactAddressList = value;
                    RaisePropertyChanged(nameof(ContactAddressList));
                }
            }
        }

        /// <summary>
        /// The setter acts as a tap handler: it opens the detail page for the chosen row and then
        /// clears the selection, so tapping the same row again fires again and the raised change
        /// deselects the row in the view.
        /// </summary>
        public ContactAddressModel SelectedContactAddress
        {
            get { return _selectedContactAddress; }
            set
            {
                _selectedContactAddress = value;
                ExecuteSelectedContactAddressCommand(_selectedContactAddress);
                _selectedContactAddress = null;
                RaisePropertyChanged(nameof(SelectedContactAddress));
            }
        }

        public ICommand AddContactAddressCommand { get; }

        public ContactAddressListPageModel()
        {
            AddContactAddressCommand = GetTapCommand(async () => await ExecuteAddContactAddressCommand());
        }

        public void Init()
        {
            // Assigns the contact's own collection, so the list and the contact share one
            // instance.
            ContactAddressList = Parent.ContactModel.Addresses;
            Parent.ContactModelChanged += HandleContactModelChanged;
        }

        /// <summary>
        /// Receives the model popped by the detail page. Reassigning it at its own index raises a
        /// replace notification so the row redraws; a null value or one not found in the list
        /// leaves the list unchanged.
        /// </summary>
        public override void ReverseInit(object value)
        {
            var contactAddress = value as ContactAddressModel;
            var index = ContactAddressList.IndexOf(contactAddress);
            if (index >= 0)
            {
                ContactAddressList[index] = contactAddress;
            }
        }

        // Event Handlers and Protected Methods
        public void ExecuteSelectedContactAddressCommand(ContactAddressModel model)
        {
            // Read-only contacts and null selections, such as the one the setter's own reset
            // produces, open nothing.
            if (!Parent.IsReadOnly && model != null)
            {
                PushModalPageModel<ContactAddressDetailPageModel>(model);
            }
        }

        public async Task ExecuteAddContactAddressCommand()
        {
            Analytics.TrackEvent("Contact Address Add Tapped");
            // When the contact's EntityId is below 1, the contact is saved and refreshed first, so
            // the new address below takes the EntityId produced by that save.
            if (Parent.ContactModel.EntityId < 1)
            {
                await Parent.UpdateInsertContact();
                Parent.RefreshChanges();
            }

            // Text fields start as empty strings and the pick lists as AutoCompleteObject.Default,
            // giving the detail page a fully populated model to validate and compare; ReferenceId
            // gets a fresh sequential GUID.
            var contactAddress = new ContactAddressModel
            {
                EntityId = Parent.ContactModel.EntityId,
                AddressType = AutoCompleteObject.Default,
                Apartment = string.Empty,
                City = string.Empty,
                Country = string.Empty,
                State = string.Empty,
                StreetDirection = AutoCompleteObject.Default,
                StreetName = string.Empty,
                StreetNumber = string.Empty,
                StreetType = AutoCompleteObject.Default,
                Zip = string.Empty,
                RecordDate = DateTime.Now,
                Recorder = ZenmerelMobileSession.CurrentUserId,
                ReferenceId = SequentialGuid.NewGuid()
            };
            // The new model is not added to the list here; the detail page adds it to the
            // contact's Addresses only after a successful save.
            PushModalPageModel<ContactAddressDetailPageModel>(contactAddress);
        }

        /// <summary>
        /// Rebinds to the Addresses of whatever contact model the tabbed page now holds.
        /// </summary>
        public void HandleContactModelChanged(object sender, EventArgs e)
        {
            ContactAddressList = Parent.ContactModel.Addresses;
        }
    }
}
