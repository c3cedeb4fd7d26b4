/*
 * Shows another responder on the map from a Responder record, drawn as black text on white with a
 * fixed icon. UpdateResponder compares each new record with the last stored one. It reruns setup,
 * reparses the position or just redraws, as needed, and stores the record last so the next call
 * compares against this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Common.Mobile.Forms.Helpers;
using Prirotix.Mobile.Core.Dto;
using SkiaSharp;
using Xamarin.Forms.Maps;

namespace Prirotix.Mobile.Forms.Models
{
    [ExcludeFromCodeCoverage]
    public class ResponderMarker : CurrentUserMarker
    {
        public Responder Responder { get; private set; }

        public ResponderMarker(Responder responder)
        {
            // The constructor goes straight to UpdateResponder, so a null record throws before any
            // pin exists.
            if (responder == null)
            {
                throw new ArgumentNullException(nameof(responder));
            }

            this.UpdateResponder(responder);
        }

        /// <summary>
        /// Follows the base rebuild steps but uses fixed colours and icon, so the tracking flag has
        /// no visual effect here.
        /// </summary>
        public override void UpdateBitmap(bool force = false)
        {
            if (this.Pin == null || Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.Unknown)
            {
                return;
            }

            SKBitmap oldBm = this.Pin.Bitmap;

            string text = this.CallSign;

            if (string.IsNullOrWhiteSpace(this.CallSign))
            {
                text = this.Name;
            }

            var positionAgeString = GetPositionAge(this._positionDateTime);

            if (!string.IsNullOrWhiteSpace(positionAgeString))
            {
                text = $"{text}     {positionAgeString}";
            }

            var bitmap = new MarkerBitmapBuilder()
               .WithText(text, SKColors.Black)
               .WithBackgroundColor("#FFFFFF") // white
               .WithIcon("responder.png")
               .Build();
            this.Pin.SetBitmap(bitmap);

            if (oldBm != null)
            {
                oldBm.Dispose();
            }
        }

        public void UpdateResponder(Responder responder)
        {
            // Cleared by any branch that has already redrawn, so the closing UpdateBitmap runs
            // only when neither setup nor a position change did.
            var forceUpdateBitmap = true;

            // SetupUser replaces the pin and resets its position to 0,0 without clearing the
            // stored timestamp; the position block below therefore also runs after SetupUser.
            if (responder.Name != this.Responder?.Name ||
                responder.CallSign != this.Responder?.CallSign)
            {
                // Name and/or Callsign changed
                this.SetupUser(responder.Name, responder.CallSign);
                forceUpdateBitmap = false;
            }

            // Coordinates and timestamp are compared as raw strings, so "1.50" versus "1.5" counts
            // as a change.
            if (!forceUpdateBitmap ||
                responder.Latitude != this.Responder?.Latitude ||
                responder.Longitude != this.Responder?.Longitude ||
                responder.CoordinateTimestamp != this.Responder?.CoordinateTimestamp)
            {
                // Position changed
                this.UpdateTracking(true);
                // Resolves to the private Responder overload, which parses the strings and passes
                // the result to the base Position overload.
                this.UpdatePosition(responder);
                forceUpdateBitmap = false;
            }

            if (forceUpdateBitmap)
            {
                this.UpdateBitmap();
            }

            this.Responder = responder;
        }

        private void UpdatePosition(Responder responder)
        {
            // Parsed with en-US rules so "51.5" reads the same on any device culture; a null or
            // malformed value throws here, possibly after SetupUser has already replaced the pin.
            var latitude = double.Parse(responder.Latitude, new CultureInfo("en-us"));
            var longitude = double.Parse(responder.Longitude, new CultureInfo("en-us"));
            var positionDateTime = DateTime.UtcNow; // default to now as a fallback
            // Timestamp uses the current culture and is converted to UTC, because
            // GetPositionAge subtracts it from UtcNow.
            if (DateTime.TryParse(responder.CoordinateTimestamp, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime result) && result != DateTime.MinValue)
            {
                // A timestamp that fails to parse, or parses to MinValue, keeps the UtcNow
                // fallback, so the label shows "Now".
                positionDateTime = result; // replace fallback with an actual value
            }

            this.UpdatePosition(new Position(latitude, longitude), positionDateTime);
        }
    }
}
