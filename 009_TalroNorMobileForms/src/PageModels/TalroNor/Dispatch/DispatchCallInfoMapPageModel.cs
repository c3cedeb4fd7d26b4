/*
 * Shows a dispatch call on a map. Init copies the call's location text and address, then adds one
 * pin labelled with them. CloseCommand pops the modal.
 */
using System.Collections.ObjectModel;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Models.TalroNor;
using Xamarin.Forms.Maps;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch
{
    /// <summary>
    /// Shows a dispatch call's location on a map, with one pin at its coordinates.
    /// </summary>
    public class DispatchCallInfoMapPageModel : TalroNorBasePageModel
    {
        public string LocationAddress { get; private set; }

        public string Location { get; private set; }

        /// <summary>
        /// Init adds to this collection without clearing it, so a second Init call adds a second
        /// pin.
        /// </summary>
        public ObservableCollection<Pin> Items { get; } = new ObservableCollection<Pin>();

        public DispatchCallInfoMapPageModel()
        {
            CloseCommand = GetTapCommand(() => PopModalPageModel());
        }

        /// <summary>
        /// A call without coordinates gets no pin.
        /// </summary>
        public void Init(DispatchCallInfoModel dispatchCallInfo)
        {
            // These are set before the pin is built, because the pin's Label and Address read
            // them.
            LocationAddress = dispatchCallInfo.DispatchCallLocationAddress;
            Location = dispatchCallInfo.DispatchCallLocation;

            var geoPosition = dispatchCallInfo.DispatchCallGeoPosition;
            if (geoPosition != null)
            {
                Items.Add(new Pin
                {
                    Label = Location,
                    Address = LocationAddress,
                    Position = new Position(geoPosition.Latitude, geoPosition.Longitude)
                });
            }
        }
    }
}
