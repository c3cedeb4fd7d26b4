/*
 * Backs a page where the user picks descriptive traits of a contact from seven autocomplete lists.
 * Init loads each list by a category key, and each list has a matching tap command built in the
 * constructor. When a command runs, its handler writes the tapped item into the matching property
 * of the parent page model's ContactModel. Because Parent is found by casting PreviousPageModel,
 * this page model must be reached from a ContactTabbedPageModel, and that parent's ContactModel
 * must be set before any selection is made.
 */
using System.Windows.Input;
using Common.Mobile.Forms.Controls;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Helpers;
using Common.Mobile.Forms.Helpers;

namespace TalroNor.Mobile.Forms.PageModels
{
    public class ContactDescriptionPageModel : TalroNorBasePageModel
    {
        #region Public Constructors

        /// <summary>
        /// Only the commands are wired here; the lists stay empty until Init runs, so the bound
        /// pickers show nothing before that call.
        /// </summary>
        public ContactDescriptionPageModel()
        {
            GenderSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteGenderSelectedCommand);
            RaceEthnicitySelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteRaceEthnicitySelectedCommand);
            HairColorSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteHairColorSelectedCommand);
            EyeColorSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteEyeColorSelectedCommand);
            ApproximateAgeSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteApproximateAgeSelectedCommand);
            BuildSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteBuildSelectedCommand);
            DemeanorSelectedCommand = GetTapCommand<AutoCompleteObject>(ExecuteDemeanorSelectedCommand);
        }

        #endregion Public Constructors

        #region Public Methods

       /// <summary>
       /// This uses a hard cast rather than 'as', so any other previous page model type throws
       /// InvalidCastException on each access. A null PreviousPageModel returns null, and every
       /// selection handler then throws NullReferenceException.
       /// </summary>
       public ContactTabbedPageModel Parent
        {
            get
            {
                return (ContactTabbedPageModel)PreviousPageModel;
            }
        }

        /// <summary>
        /// The lists are created empty at construction and never reassigned in this class, so views
        /// bound to them keep the same instance.
        /// </summary>
        public ObservableRangeCollection<AutoCompleteObject> GenderList { get; private set; }
            = new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject> RaceEthnicityList { get; private set; }
            = new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject> HairColorList { get; private set; }
            = new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject> EyeColorList { get; private set; }
            = new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject> ApproximateAgeList { get; private set; }
            = new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject> BuildList { get; private set; }
            = new ObservableRangeCollection<AutoCompleteObject>();

        public ObservableRangeCollection<AutoCompleteObject> DemeanorList { get; private set; }
            = new ObservableRangeCollection<AutoCompleteObject>();

        /// <summary>
        /// Each command is set only in the constructor and passes the tapped AutoCompleteObject to
        /// one private handler.
        /// </summary>
        public ICommand GenderSelectedCommand { get; private set; }
        public ICommand RaceEthnicitySelectedCommand { get; private set; }
        public ICommand HairColorSelectedCommand { get; private set; }
        public ICommand EyeColorSelectedCommand { get; private set; }
        public ICommand ApproximateAgeSelectedCommand { get; private set; }
        public ICommand BuildSelectedCommand { get; private set; }
        public ICommand DemeanorSelectedCommand { get; private set; }

        /// <summary>
        /// The string keys are category names passed to LoadAutoCompleteListValues, and they do not
        /// all match the property names ("Age" feeds ApproximateAgeList, "C_Race" feeds
        /// RaceEthnicityList). Keep the keys unchanged when renaming properties.
        /// </summary>
        public void Init()
        {
            LoadAutoCompleteListValues(GenderList, "Gender", -1);
            LoadAutoCompleteListValues(DemeanorList, "Demeanor", -1);
            LoadAutoCompleteListValues(ApproximateAgeList, "Age", -1);
            LoadAutoCompleteListValues(HairColorList, "HairColor", -1);
            LoadAutoCompleteListValues(BuildList, "Build", -1);
            LoadAutoCompleteListValues(RaceEthnicityList, "C_Race", -1);
            LoadAutoCompleteListValues(EyeColorList, "EyeColor", -1);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// No handler checks its argument, so a null selection is stored in the contact as is.
        /// </summary>
        private void ExecuteGenderSelectedCommand(AutoCompleteObject selectedItem)
        {
            Parent.ContactModel.Gender = selectedItem;
        }

        private void ExecuteDemeanorSelectedCommand(AutoCompleteObject selectedItem)
        {
            Parent.ContactModel.Demeanor = selectedItem;
        }

        private void ExecuteApproximateAgeSelectedCommand(AutoCompleteObject selectedItem) 
        {
            Parent.ContactModel.ApproximateAge = selectedItem;
        }
        
        private void ExecuteHairColorSelectedCommand(AutoCompleteObject selectedItem) 
        {
            Parent.ContactModel.HairColor = selectedItem;
        }

        private void ExecuteBuildSelectedCommand(AutoCompleteObject selectedItem) 
        {
            Parent.ContactModel.Build = selectedItem;
        }

        /// <summary>
        /// The selection goes straight into the parent's shared ContactModel, so other tabs that
        /// read it see the new value at once.
        /// </summary>
        private void ExecuteRaceEthnicitySelectedCommand(AutoCompleteObject selectedItem) 
        {
            Parent.ContactModel.RaceEthnicity = selectedItem;
        }

        private void ExecuteEyeColorSelectedCommand(AutoCompleteObject selectedItem)
        {
            Parent.ContactModel.EyeColor = selectedItem;
        }

        #endregion Private Methods
    }
}
