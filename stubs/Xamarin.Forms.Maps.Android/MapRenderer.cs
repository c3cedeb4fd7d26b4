// Stand-in for the Android part of Xamarin.Forms.Maps, which is not served: only what 008 calls. The
// renderer gets its (headless) Google map once it has an element, tells the subclass it is ready, and
// keeps one marker per pin of the element, made by CreateMarker, as pins come and go.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

namespace Xamarin
{
    public static class FormsMaps
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
            // Only marks the maps as initialized; the library's Init also sets up the Google Maps
            // services for the activity.
            IsInitialized = true;
        }
    }
}

namespace Xamarin.Forms.Maps.Android
{
    public class MapRenderer : ViewRenderer<Map, AView>
    {
        readonly Dictionary<Pin, Marker> _markers = new Dictionary<Pin, Marker>();

        public MapRenderer(Context context)
            : base(context)
        {
        }

        protected GoogleMap NativeMap { get; private set; }

        protected Map Map => Element;

        protected override void OnElementChanged(ElementChangedEventArgs<Map> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                ((INotifyCollectionChanged)e.OldElement.Pins).CollectionChanged -= OnPinsChanged;
                _markers.Clear();
            }

            if (e.NewElement != null)
            {
                ((INotifyCollectionChanged)e.NewElement.Pins).CollectionChanged += OnPinsChanged;
                if (NativeMap == null)
                {
                    // The map is created and handed to OnMapReady at once, while the library hosts
                    // a MapView and gets its map asynchronously.
                    NativeMap = new GoogleMap();
                    OnMapReady(NativeMap);
                }

                AddPins(e.NewElement.Pins);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only forwards; the library's renderer applies the map type, the shown user and
            // scrolling to the native map here.
            base.OnElementPropertyChanged(sender, e);
        }

        protected virtual void OnMapReady(GoogleMap map)
        {
        }

        protected virtual MarkerOptions CreateMarker(Pin pin)
        {
            return new MarkerOptions().SetPosition(new LatLng(pin.Position.Latitude, pin.Position.Longitude));
        }

        protected Marker GetMarkerForPin(Pin pin)
        {
            return pin != null && _markers.TryGetValue(pin, out var marker) ? marker : null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
            {
                ((INotifyCollectionChanged)Element.Pins).CollectionChanged -= OnPinsChanged;
            }

            base.Dispose(disposing);
        }

        void OnPinsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                _markers.Clear();
                AddPins(Element.Pins);
                return;
            }

            if (e.OldItems != null)
            {
                foreach (Pin pin in e.OldItems)
                {
                    // Only the entry is dropped: the marker stays on the map, while the library's
                    // renderer removes the pin's marker from the native map.
                    _markers.Remove(pin);
                }
            }

            if (e.NewItems != null)
            {
                AddPins(e.NewItems);
            }
        }

        void AddPins(System.Collections.IEnumerable pins)
        {
            foreach (Pin pin in pins)
            {
                _markers[pin] = NativeMap.AddMarker(CreateMarker(pin));
            }
        }
    }
}
