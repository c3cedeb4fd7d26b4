/*
 * Chooses a map pin template for each bound item. A null item gets an empty DataTemplate, an
 * ExtendedPin or Pin gets a template whose factory hands back that same instance, and any other
 * type throws NotSupportedException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms.Models;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Prirotix.Mobile.Forms.Controls
{
    [ExcludeFromCodeCoverage]
    public class ExtendedPinTemplateSelector : DataTemplateSelector
    {
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item == null)
            {
                return new DataTemplate();
            }

            var extendedPin = item as ExtendedPin;
            if (extendedPin != null)
            {
                // The factory returns the item itself rather than building a view, so every
                // CreateContent call yields this one object.
                return new DataTemplate(() => extendedPin);
            }

            var pin = item as Pin;
            if (pin != null)
            {
                return new DataTemplate(() => pin);
            }

            throw new NotSupportedException("Item must be a Pin or ExtendedPin");
        }

    }
}
