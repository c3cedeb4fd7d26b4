/*
 * Presents a contact in read-only form. Init stores the passed model, keeping the current one when
 * given null, then loads field definitions for the contact search page and flags cautions from the
 * trespass and use-caution lists. It fills in a thumbnail image when the contact has none, and
 * opens the cautions page modally right away when any caution exists. A separate command pushes
 * the contact's history page.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class ContactReadOnlyPageModel : TalroNorBasePageModel
    {
        private readonly IFieldDefFieldData _fieldDefData;
        private readonly IDigitalMediaData _digitalMediaData;

        private ContactModel _contactModel;
        public ContactModel ContactModel
        {
            get => _contactModel;
            set
            {
                _contactModel = value;
                RaisePropertyChanged(nameof(ContactModel));
            }
        }

        private bool _hasCautions;
        public bool HasCautions
        {
            get => _hasCautions;
            set
            {
                if (_hasCautions != value)
                {
                    _hasCautions = value;
                    RaisePropertyChanged(nameof(HasCautions));
                }
            }
        }

        public int FieldDefPageId => (int)TELRETIA.Common.Enums.FieldDefPageEnum.Page.EntityContactSearchFinal;

        public ICommand OpenCautionsCommand { get; set; }
        public ICommand ContactHistoryCommand { get; }

        public ContactReadOnlyPageModel(IFieldDefFieldData fieldDefData, IDigitalMediaData digitalMediaData)
        {
            _fieldDefData = fieldDefData;
            _digitalMediaData = digitalMediaData;

            OpenCautionsCommand = GetTapCommand(ExecuteOpenCautionsCommand);
            ContactHistoryCommand = GetTapCommand(async () => await ExecuteContactHistoryCommand());
        }

        public void Init(ContactModel contactModel)
        {
            // A null argument leaves the existing ContactModel in place; the code below
            // dereferences ContactModel, so one must already be set in that case.
            if (contactModel != null)
            {
                ContactModel = contactModel;
            }

            _fieldDefData.SetFieldDefFields(FieldDefPageId, -1, true);
            // Each ?.Count > 0 is false when its list is null, so cautions count only when at
            // least one list is non-null and non-empty.
            HasCautions = (ContactModel.Trespasses?.Count > 0) 
                          || (ContactModel.EntityUseCautions?.Count > 0) 
                          || (ContactModel.MasterUseCautions?.Count > 0);
            InitDigitalMedia();

            // Cautions are shown automatically on open, not only through OpenCautionsCommand.
            if (HasCautions)
            {
                ExecuteOpenCautionsCommand();
            }
        }

        public async Task ExecuteContactHistoryCommand()
        {
            await PushPageModelAsync<ContactHistoryListPageModel>(ContactModel);
        }

        /// <summary>
        /// Fills ContactModel.DigitalMedia only when it is blank: first from the contact's own
        /// thumbnail, then from the master name's media when MasterNameId is positive; if neither
        /// yields data the field stays unchanged.
        /// </summary>
        private void InitDigitalMedia()
        {
            //Prioritize contact image first
            if (string.IsNullOrWhiteSpace(ContactModel.DigitalMedia))
            {
                if (ContactModel.EntityId < 1)
                {   //New contact but not saved yet
                    return;
                }

                var image = _digitalMediaData.GetDigitalMediaManagerForThumbnailByParentId(ContactModel.EntityId.ToString(), -1, 106);
                if (string.IsNullOrWhiteSpace(image?.DigitalMediaData))
                { //We didn't have a name digital media image, so attempt to use the master name digital media
                    if (ContactModel.MasterNameId > 0)
                    {
                        image = _digitalMediaData.GetDigitalMediaForEntity(ContactModel.MasterNameId, -1);
                    }
                }

                if (!string.IsNullOrWhiteSpace(image?.DigitalMediaData))
                {
                    ContactModel.DigitalMedia = image.DigitalMediaData;
                }
            }
        }

        private void ExecuteOpenCautionsCommand()
        {
            // The caution page receives the same ContactModel instance.
            PushModalPageModel<ContactCautionPageModel>(ContactModel);
        }
    }
}
