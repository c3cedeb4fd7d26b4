/*
 * Keeps the map marker for a user: a name, call sign, tracking flag and an ExtendedPin whose
 * bitmap is redrawn from that state. SetupUser must run first because it creates the pin, and
 * UpdatePosition and HasValidPosition read Pin without a null check. Each state change ends in
 * UpdateBitmap. That method builds a labelled bitmap from the call sign or name plus the fix's
 * age, sets it on the pin and disposes the previous one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Common.Mobile.Forms;
using Common.Mobile.Forms.Extensions;
using Common.Mobile.Forms.Helpers;
using Common.Mobile.Forms.Models;
using SkiaSharp;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Prirotix.Mobile.Forms.Models
{
    [ExcludeFromCodeCoverage]
    public class CurrentUserMarker : BaseModel
    {
        /// <summary>
        /// MinValue means no fix time is known, and GetPositionAge then reports "Now". The
        /// one-argument UpdatePosition stores UtcNow here.
        /// </summary>
        protected DateTime _positionDateTime = DateTime.MinValue;

        /// <summary>
        /// Replaceable source of application resources, used to look up the two background colours;
        /// by default it reads the running application's resource dictionary.
        /// </summary>
        public static Func<IDictionary<string, object>> ApplicationResourcesAccessor { get; set; } = () => Application.Current.Resources;

        public ExtendedPin Pin { get; private set; }

        public string Name { get; private set; }

        public string CallSign { get; private set; }

        public bool IsTracking { get; private set; }

        public CurrentUserMarker()
        {
            
        }

        public void SetupUser(string name, string callsign)
        {
            this.SetupUser(name, callsign, new Position());
        }

        public void SetupUser(string name, string callsign, Position position)
        {
            this.Name = name;
            this.CallSign = callsign;

            // The label falls back to the name only when callsign is null; an empty call sign is
            // kept as the label.
            this.Pin = new ExtendedPin
            {
                Label = callsign ?? name,
                Position = position,
                ObjectType = MapPinType.User.ToString()
            };

            this.UpdateBitmap(true);
        }

        public void UpdateCallSign(string callSign)
        {
            if (this.CallSign == callSign)
            {
                return;
            }

            this.CallSign = callSign;

            this.UpdateBitmap(true);
        }

        public void UpdateTracking(bool tracking)
        {
            if (this.IsTracking == tracking)
            {
                return;
            }

            this.IsTracking = tracking;

            this.UpdateBitmap(true);
        }

        public void UpdatePosition(Position position)
        {
            this.UpdatePosition(position, DateTime.UtcNow);
        }

        public void UpdatePosition(Position position, DateTime positionDateTime)
        {
            this._positionDateTime = positionDateTime;
            this.Pin.Position = position;
            this.UpdateBitmap();
        }

        public bool HasValidPosition()
        {
            // Valid only when both coordinates are non-zero. For example (0, 12.5) counts as
            // invalid, as does the 0,0 set by the two-argument SetupUser.
            return (this.Pin.Position.Latitude != 0.0 && this.Pin.Position.Longitude != 0.0);
        }

        public virtual void UpdateBitmap(bool force = false)
        {
            // Nothing is drawn before SetupUser has created a pin, or on an Unknown platform.
            if (this.Pin == null || DeviceInfo.Platform == DevicePlatform.Unknown)
            {
                return;
            }

            SKBitmap oldBm = this.Pin.Bitmap;

            string text = this.CallSign;

            // Unlike the pin label, a whitespace-only call sign also falls back to the name here.
            if (string.IsNullOrWhiteSpace(this.CallSign))
            {
                text = this.Name;
            }

            var positionAgeString = GetPositionAge(this._positionDateTime);

            if (!string.IsNullOrWhiteSpace(positionAgeString))
            {
                // Example: call sign "A1" with a 12-minute-old fix gives "A1     12min".
                text = $"{text}     {positionAgeString}";
            }

            var bitmap = new MarkerBitmapBuilder()
                .WithText(text, SKColors.White)
                .WithBackgroundColor(this.GetBackgroundColor())
                .WithIcon(this.GetIconFilename())
                .Build();
            this.Pin.SetBitmap(bitmap);

            // The old bitmap is disposed only after its replacement is set, so the pin is not left
            // holding a disposed bitmap.
            if (oldBm != null)
            {
                oldBm.Dispose();
            }
        }

        private string GetBackgroundColor()
        {
            // Colours are read by resource key on every rebuild, so yellow marks tracking and dark
            // grey marks not tracking.
            return this.IsTracking ? ((Color)ApplicationResourcesAccessor.Invoke()["MelberelYellowColor"]).ToHex() : ((Color)ApplicationResourcesAccessor.Invoke()["PrirotixDarkerGrayColor"]).ToHex();
        }

        private string GetIconFilename()
        {
            return this.IsTracking ? "tracking.png" : "not_tracking.png";
        }

        protected static string GetPositionAge(DateTime dateValue)
        {
            if (dateValue == DateTime.MinValue)
            {
                return "Now";
            }

            var dateTimeUtcNow = DateTime.UtcNow;
            var result = dateTimeUtcNow.Subtract(dateValue);

            // The largest unit wins: 2 days 3 hours gives "2d 3hr", 1 hour 0 minutes gives "1hr
            // 0min" and 45 seconds stays "Now". A future time yields negative parts, which also
            // leave "Now".
            string returnValue = "Now";

            if (result.Days > 0)
            {
                if (result.Hours > 0)
                {
                    returnValue = string.Format("{0}d {1}hr", result.Days, result.Hours);
                }
                else
                {
                    returnValue = string.Format("{0}d", result.Days);
                }
            }
            else if (result.Hours > 0)
            {
                returnValue = string.Format("{0}hr {1}min", result.Hours, result.Minutes);
            }
            else if (result.Minutes > 0)
            {
                returnValue = string.Format("{0}min", result.Minutes);
            }

            return returnValue;
        }
    }
}
