/*
 * Calls on one page type bracket a lock: CacheOrientation records the activity's requested
 * orientation, a lock changes it, and UnlockOrientation restores that record and removes it. The
 * record is static, so every instance shares it, and it is keyed only by page type, so two open
 * pages of one type share one entry. The assembly attribute registers the class with
 * Xamarin.Forms' DependencyService.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Android.Content.PM;
using Common.Mobile.Core.Interfaces;
using Plugin.CurrentActivity;
using TalroNor.Mobile.Droid.Core;
using Xamarin.Forms;

[assembly: Dependency(typeof(OrientationService))]

namespace TalroNor.Mobile.Droid.Core
{
    /// <summary>
    /// Locks the current activity's orientation while a page is shown. CacheOrientation keeps the
    /// orientation the activity had for that page type, and UnlockOrientation puts it back (or lets
    /// the device choose, when none was kept).
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OrientationService : IOrientationService
    {
        private static readonly Dictionary<Type, ScreenOrientation> CachedOrientations = new Dictionary<Type, ScreenOrientation>();

        /// <summary>
        /// The type parameter goes unused here and in LockToPortrait; only the activity's
        /// orientation changes.
        /// </summary>
        public void LockToLandscape<TPageType>() where TPageType : Page
        {
            SetOrientation(ScreenOrientation.Landscape);
        }

        public void LockToPortrait<TPageType>() where TPageType : Page
        {
            SetOrientation(ScreenOrientation.Portrait);
        }

        public void UnlockOrientation<TPageType>() where TPageType : Page
        {
            lock (CachedOrientations)
            {
                // The entry is removed, so a second unlock for the same type without a new cache
                // falls back to Unspecified, the device's choice.
                if (!CachedOrientations.TryGetValue(typeof(TPageType), out var orientation))
                {
                    orientation = ScreenOrientation.Unspecified;
                }

                CachedOrientations.Remove(typeof(TPageType));
                SetOrientation(orientation);
            }
        }

        public void CacheOrientation<TPageType>() where TPageType : Page
        {
            var activity = CrossCurrentActivity.Current.Activity;
            // With no current activity nothing is recorded, so the matching unlock releases to
            // Unspecified.
            if (activity == null)
            {
                return;
            }

            lock (CachedOrientations)
            {
                CachedOrientations[typeof(TPageType)] = activity.RequestedOrientation;
            }
        }

        private static void SetOrientation(ScreenOrientation orientation)
        {
            var activity = CrossCurrentActivity.Current.Activity;
            if (activity != null)
            {
                activity.RequestedOrientation = orientation;
            }
        }
    }
}
