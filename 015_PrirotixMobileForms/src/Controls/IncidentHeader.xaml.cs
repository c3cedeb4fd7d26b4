/*
 * A Xamarin.Forms header view for an incident that passes user taps to bindable commands and
 * restyles itself from its Title. The constructor attaches tap recognizers to two wrapper elements
 * and Clicked handlers to the directions and leave buttons. The responding, staged and directions
 * actions run their command with the bound Incident as the parameter. When Title changes, the
 * header text, circle color and leave-button label are set for "current" or "viewing", compared
 * case-insensitively, and the leave button uses the same test to choose between
 * LeaveIncidentCommand and StopViewingCommand. The leave button is hidden at start and is shown
 * only while IsListExpanded is true.
 */
using System;
using System.Windows.Input;
using Prirotix.Mobile.Forms.Models;
using Xamarin.Forms;

namespace Prirotix.Mobile.Forms.Controls
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class IncidentHeader : ContentView
    {
        public IncidentHeader()
        {
            // InitializeComponent must run first, because it creates the named XAML elements used
            // below; before it runs they are null.
            InitializeComponent();

            // The two wrappers get tap recognizers, while IncidentDirections and LeaveButton are
            // wired through their own Clicked events.
            var respondingTapGestureRecognizer = new TapGestureRecognizer();
            respondingTapGestureRecognizer.Tapped += RespondingButton_OnClick;

            var stagedTapGestureRecognizer = new TapGestureRecognizer();
            stagedTapGestureRecognizer.Tapped += StagedButton_OnClick;

            RespondingButtonWrapper.GestureRecognizers.Add(respondingTapGestureRecognizer);
            StagedButtonWrapper.GestureRecognizers.Add(stagedTapGestureRecognizer);
            
            IncidentDirections.Clicked += IncidentDirections_OnClick;
            LeaveButton.Clicked += LeaveButton_OnClick;

            // The IsListExpanded handler runs only when that value changes, so the starting hidden
            // state has to be set here.
            LeaveButton.IsVisible = false;
        }
        
        /// <summary>
        /// Static and shared by every header. Replace it to supply resources where
        /// Application.Current.Resources is unavailable. It must contain a Color under
        /// "PrirotixLightGrayColor", or a "viewing" title fails in the lookup or the cast.
        /// </summary>
        public static Func<System.Collections.Generic.IDictionary<string, object>> ResourceDictionaryFactory { get; set; } = ()=> Application.Current.Resources;
        /// <summary>
        /// HandleTitleChanged runs after each change of Title and updates the header text, circle
        /// color and leave label.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string),
            typeof(IncidentHeader), null, BindingMode.OneWay, null, HandleTitleChanged);
        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static readonly BindableProperty RespondingButtonCommandProperty =
            BindableProperty.Create("RespondingButtonCommand", typeof(ICommand),
                typeof(IncidentHeader), null);
        public ICommand RespondingButtonCommand
        {
            get => (ICommand) GetValue(RespondingButtonCommandProperty);
            set => SetValue(RespondingButtonCommandProperty, value); 
        }
        
        public static readonly BindableProperty StagedButtonCommandProperty =
            BindableProperty.Create("StagedButtonCommand", typeof(ICommand),
                typeof(IncidentHeader), null);
        public ICommand StagedButtonCommand
        {
            get => (ICommand) GetValue(StagedButtonCommandProperty);
            set => SetValue(StagedButtonCommandProperty, value); 
        }
        
        public static readonly BindableProperty LeaveIncidentCommandProperty =
            BindableProperty.Create("LeaveIncidentCommand", typeof(ICommand),
                typeof(IncidentHeader), null);
        public ICommand LeaveIncidentCommand
        {
            get => (ICommand) GetValue(LeaveIncidentCommandProperty);
            set => SetValue(LeaveIncidentCommandProperty, value); 
        }
        
        public static readonly BindableProperty StopViewingCommandProperty =
            BindableProperty.Create("StopViewingCommand", typeof(ICommand),
                typeof(IncidentHeader), null);
        public ICommand StopViewingCommand
        {
            get => (ICommand) GetValue(StopViewingCommandProperty);
            set => SetValue(StopViewingCommandProperty, value); 
        }
        
        public static readonly BindableProperty GetDirectionsCommandProperty =
            BindableProperty.Create("GetDirectionsCommand", typeof(ICommand),
                typeof(IncidentHeader), null);
        public ICommand GetDirectionsCommand
        {
            get => (ICommand) GetValue(GetDirectionsCommandProperty);
            set => SetValue(GetDirectionsCommandProperty, value);
        }
        
        /// <summary>
        /// Incident has no change handler; it is only read when the responding, staged or
        /// directions command is executed, and it is passed as that command's parameter.
        /// </summary>
        public static readonly BindableProperty IncidentProperty =
            BindableProperty.Create("Incident", typeof(IncidentModel),
                typeof(IncidentHeader), null);
        public IncidentModel Incident
        {
            get => (IncidentModel) GetValue(IncidentProperty);
            set => SetValue(IncidentProperty, value);
        }
        
        /// <summary>
        /// Changes go to HandleIsListExpandedChanged, which makes the leave button's visibility
        /// follow this value.
        /// </summary>
        public static readonly BindableProperty IsListExpandedProperty =
            BindableProperty.Create("IsListExpanded", typeof(bool),
                typeof(IncidentHeader), null, BindingMode.OneWay, null, HandleIsListExpandedChanged);
        public bool IsListExpanded
        {
            get => (bool) GetValue(IsListExpandedProperty);
            set => SetValue(IsListExpandedProperty, value);
        }
        
        public static readonly BindableProperty IsDetailsVisibleProperty =
            BindableProperty.Create("IsDetailsVisible", typeof(bool), typeof(IncidentHeader), true);
        public bool IsDetailsVisible
        {
            get => (bool) GetValue(IsDetailsVisibleProperty);
            set => SetValue(IsDetailsVisibleProperty, value);
        }
        private void IncidentDirections_OnClick(object sender, EventArgs e)
        {
            GetDirectionsCommand?.Execute(Incident);
        }
        private void RespondingButton_OnClick(object sender, EventArgs e)
        {
            RespondingButtonCommand?.Execute(Incident);
        }
        private void StagedButton_OnClick(object sender, EventArgs e)
        {
            StagedButtonCommand?.Execute(Incident);
        }
        
        private void LeaveButton_OnClick(object sender, EventArgs e)
        {
            // The leave action depends on Title alone. For "Current" it runs the leave command and
            // for "VIEWING" the stop command, while any other title does nothing. Both commands
            // get a null parameter, unlike the other three. A null Title makes ToLower throw.
            if (Title.ToLower() == "current")
            {
                LeaveIncidentCommand?.Execute(null);
            }

            if (Title.ToLower() == "viewing")
            {
                StopViewingCommand?.Execute(null);
            }
        }

        /// <summary>
        /// Title is read back from the property, which already holds newValue. A title that matches
        /// neither case keeps the earlier styling. For example, going from "Current" to "Archive"
        /// leaves the circle DarkOrange and the label "Leave Incident".
        /// </summary>
        private static void HandleTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var incidentHeader = (IncidentHeader) bindable;
            incidentHeader.HeaderTitle.Text = incidentHeader.Title;

            if (incidentHeader.Title.ToLower() == "current")
            {
                incidentHeader.CircleComponent.TextColor = Color.DarkOrange;
                incidentHeader.LeaveButton.Text = "Leave Incident";
            }

            if (incidentHeader.Title.ToLower() == "viewing")
            {
                // The factory is called on every "viewing" change, so replacing
                // ResourceDictionaryFactory takes effect at the next title change.
                incidentHeader.CircleComponent.TextColor =
                    (Color) ResourceDictionaryFactory()["PrirotixLightGrayColor"];
                incidentHeader.LeaveButton.Text = "Stop Viewing";
            }
        }
        
        /// <summary>
        /// This has the same effect as setting LeaveButton.IsVisible to IsListExpanded: true shows
        /// the button and returns early, and false hides it.
        /// </summary>
        private static void HandleIsListExpandedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var incidentHeader = (IncidentHeader)bindable;
            if (incidentHeader.IsListExpanded)
            {
                incidentHeader.LeaveButton.IsVisible = true;
                return;
            }
            
            incidentHeader.LeaveButton.IsVisible = false;
        }
    }
}
