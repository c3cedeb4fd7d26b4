/*
 * Map control that re-centres itself whenever its bindable ViewingPosition changes, zooming to a
 * radius taken from ViewingDistance. Only the position property has a change callback, so
 * ViewingDistance must be set before ViewingPosition, and changing the distance alone does not
 * move the map.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Prirotix.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    public class PrirotixMap : Xamarin.Forms.Maps.Map
    {
        public static readonly BindableProperty ViewingPositionProperty = BindableProperty.Create(
            "ViewingPosition",
            typeof(Position),
            typeof(PrirotixMap),
            null,
            propertyChanged: ViewingPositionChanged);

        /// <summary>
        /// No change callback here; the value is only read when ViewingPosition changes.
        /// </summary>
        public static readonly BindableProperty ViewingDistanceProperty = BindableProperty.Create(
            "ViewingDistance",
            typeof(Distance),
            typeof(PrirotixMap),
            null);

        public PrirotixMap() : base(new MapSpan(new Position(39.5, -98.35), 50, 50))
        {
        }

        public PrirotixMap(MapSpan region) : base(region)
        {
        }

        public Position ViewingPosition
        {
            get { return (Position)GetValue(ViewingPositionProperty); }
            set { SetValue(ViewingPositionProperty, value); }
        }

        public Distance ViewingDistance
        {
            get { return (Distance)GetValue(ViewingDistanceProperty); }
            set { SetValue(ViewingDistanceProperty, value); }
        }

        private static void ViewingPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var prirotixMap = (PrirotixMap)bindable;
            // A position equal to default(Position), latitude 0 and longitude 0, counts as unset
            // and leaves the map where it is.
            if (prirotixMap.ViewingPosition == default(Position))
                return;

            var distance = prirotixMap.ViewingDistance;
            prirotixMap.MoveToRegion(MapSpan.FromCenterAndRadius(prirotixMap.ViewingPosition, distance));
        }
    }
}
