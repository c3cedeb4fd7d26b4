/*
 * Renders Forms Map controls on Google Maps with the zoom controls and map toolbar turned off, and
 * draws ExtendedPin markers from their SkiaSharp bitmaps. A pin with a bitmap gets a custom icon
 * and a PropertyChanged subscription, so a later Bitmap change swaps the marker icon in place. The
 * renderer listens to the pin collection and drops those subscriptions when pins are removed or
 * replaced, when the element changes, and on dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Common.Mobile.Forms.Models;
using TalroNor.Mobile.Droid.CustomRenderers;
using SkiaSharp.Views.Android;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Maps.Android;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Maps.Map), typeof(TalroNor.Mobile.Droid.CustomRenderers.PrirotixMapRenderer))]

namespace TalroNor.Mobile.Droid.CustomRenderers
{
    [ExcludeFromCodeCoverage]
    public class PrirotixMapRenderer : MapRenderer
    {
#pragma warning disable CS0618 // Type or member is obsolete

        public PrirotixMapRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Map> e)
        {
            // The old map's handlers are detached before the base renderer switches elements.
            if (e.OldElement != null)
            {
                Map formsMap = e.OldElement;
                ((System.Collections.ObjectModel.ObservableCollection<Pin>)formsMap.Pins).CollectionChanged -= OnExtendedPinCollectionChanged;
                foreach (var pin in formsMap.Pins.OfType<ExtendedPin>())
                {
                    pin.PropertyChanged -= ExtendedPinOnPropertyChanged;
                }
            }
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                ((System.Collections.Specialized.INotifyCollectionChanged)Map.Pins).CollectionChanged += OnExtendedPinCollectionChanged;
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            var googleMap = NativeMap;
            if (googleMap == null)
            {
                return;
            }

            // After the base handles a HasScrollEnabled change, zoom controls are forced off
            // again.
            if (e.PropertyName == Map.HasScrollEnabledProperty.PropertyName)
            {
                googleMap.UiSettings.ZoomControlsEnabled = false;
            }
        }

        protected override void OnMapReady(GoogleMap map)
        {
            base.OnMapReady(map);
            map.UiSettings.ZoomControlsEnabled = false;
            map.UiSettings.MapToolbarEnabled = false;
        }

        protected override MarkerOptions CreateMarker(Pin pin)
        {
            // Pins without a bitmap, including plain Pin objects, fall back to the default marker.
            if (pin is ExtendedPin extendedPin && extendedPin.Bitmap != null)
            {
                MarkerOptions markerOptions = new MarkerOptions();
                markerOptions.SetPosition(new LatLng(pin.Position.Latitude, pin.Position.Longitude));
                markerOptions.SetIcon(GetBitmapDescriptor(extendedPin.Bitmap));
                // This subscription lets ExtendedPinOnPropertyChanged update the icon later. It is
                // removed in RemoveExtendedPins, OnElementChanged or Dispose.
                extendedPin.PropertyChanged += ExtendedPinOnPropertyChanged;
                return markerOptions;
            }

            return base.CreateMarker(pin);
        }

        protected override void Dispose(bool disposing)
        {
            // Collection and pin handlers are removed whenever an element is attached, before the
            // base disposes.
            if(Element != null)
            {
                ((System.Collections.ObjectModel.ObservableCollection<Pin>)Element.Pins).CollectionChanged -= OnExtendedPinCollectionChanged;
                foreach (var extendedPin in Element.Pins.OfType<ExtendedPin>())
                {
                    extendedPin.PropertyChanged -= ExtendedPinOnPropertyChanged;
                }
            }

            base.Dispose(disposing);
        }

        private void ExtendedPinOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ExtendedPin extendedPin = (ExtendedPin)sender;
            // Finds the native marker created for this pin; only Bitmap changes alter it.
            Marker marker = base.GetMarkerForPin(extendedPin);
            if (e.PropertyName == ExtendedPin.BitmapProperty.PropertyName)
            {
                marker.SetIcon(GetBitmapDescriptor(extendedPin.Bitmap));
            }
        }

        private void OnExtendedPinCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Collection changes may arrive off the UI thread, so handling is marshalled to the
            // main thread.
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(() => { ExtendedPinCollectionChanged(e); });
                return;
            }

            ExtendedPinCollectionChanged(e);
        }
        
        private void ExtendedPinCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Remove and Replace are acted on, by unsubscribing the old pins; added pins are
            // subscribed in CreateMarker.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    IEnumerable<ExtendedPin> removedExtendedPins = e.OldItems?.OfType<ExtendedPin>();
                    RemoveExtendedPins(removedExtendedPins);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    IEnumerable<ExtendedPin> replacedExtendedPins = e.OldItems?.OfType<ExtendedPin>();
                    RemoveExtendedPins(replacedExtendedPins);
                    break;
            }
        }

        private void RemoveExtendedPins(IEnumerable<ExtendedPin> extendedPins)
        {
            // A null or empty set, e.g. when only plain pins were removed, does nothing.
            if (extendedPins != null && extendedPins.Any())
            {
                foreach (var pin in extendedPins)
                {
                    pin.PropertyChanged -= ExtendedPinOnPropertyChanged;
                }
            }
        }

        private BitmapDescriptor GetBitmapDescriptor(SkiaSharp.SKBitmap bitmap)
        {
            // Converts the SKBitmap to an Android bitmap for the marker icon factory.
            return BitmapDescriptorFactory.FromBitmap(bitmap.ToBitmap());
        }
    }
}
