/*
 * Shows one watched person in a modal page. Init takes either a ready WatchedPersonModel, as
 * pushed from WatchedListPageModel, or a string dictionary that IWatchedListModelFactory turns
 * into one. Only in the dictionary case is the removed label shown, and only when the model's
 * Action equals the name of NotificationAction.Remove. The close command pops the modal with no
 * result.
 */
namespace TalroNor.Mobile.Forms.PageModels.iTrak.WatchedList
{
    using System;
    using System.Collections.Generic;
    using global::iTrak.Mobile.DTO;
    using Common.Mobile.Forms.Base;
    using Microsoft.AppCenter.Analytics;
    using global::TalroNor.Mobile.Forms.Base;
    using global::TalroNor.Mobile.Forms.Factories.iTrak;
    using global::TalroNor.Mobile.Forms.Models.iTrak;

    public class WatchedListDetailPageModel : ITrakBasePageModel
    {
        #region Local Variables

        private readonly IWatchedListModelFactory _watchedListModelFactory;

        private WatchedPersonModel _watchedPerson;
        private bool _isRemovedLabelVisible;
        #endregion

        #region Public Properties

        public WatchedPersonModel WatchedPerson
        {
            get => _watchedPerson;
            set
            {
                _watchedPerson = value;
                RaisePropertyChanged(nameof(WatchedPerson));
            }
        }

        public bool IsRemovedLabelVisible
        {
            get => _isRemovedLabelVisible;
            set
            {
                _isRemovedLabelVisible = value;
                RaisePropertyChanged(nameof(IsRemovedLabelVisible));
            }
        }
        #endregion

        #region Constructor

        public WatchedListDetailPageModel(IWatchedListModelFactory watchedListModelFactory)
        {
            _watchedListModelFactory = watchedListModelFactory;
            CloseCommand = GetTapCommand(ExecuteCloseCommand);
        }
        #endregion

        #region Public Methods

        public void Init(object data)
        {
            Analytics.TrackEvent("Watched List Detail Opened");
            // Reset on each Init so an earlier removal notice does not stay visible; data of any
            // other type leaves WatchedPerson as it was.
            IsRemovedLabelVisible = false;
            if (data is WatchedPersonModel model)
            {
                WatchedPerson = model;
            }
            else if (data is IDictionary<string, string> literal)
            {
                WatchedPerson = _watchedListModelFactory.Create(literal);
                // Compared as text against the enum member's name, so Action must read exactly
                // "Remove" for the label to show.
                IsRemovedLabelVisible = WatchedPerson.Action == NotificationAction.Remove.ToString();
            }
        }

        public void ExecuteCloseCommand()
        {
            // Closes the modal, returning null.
            PopModalPageModel(null);
        }

        #endregion
    }
}
