/*
 * Routes exception logging through an ILogger obtained from LoggerFactory, which by default
 * resolves one from DI on every call. Also provides an ILogger that reports exceptions to App
 * Center Crashes.
 */
using Common.Mobile.Core.Enums;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Common.Mobile.Core.Utilities
{
    public static class Logger
    {
        /// <summary>
        /// Settable so another factory can replace the DI lookup; the default resolves when a log
        /// call runs, not when the class loads.
        /// </summary>
        public static Func<ILogger> LoggerFactory { get; set; } = DI.Get<ILogger>;

        public static void Log(Exception ex)
        {
            LoggerFactory.Invoke()
                         .Log(ex);
        }

        public static void LogError(Exception ex, string organizationName, string userName)
        {
            LoggerFactory.Invoke()
                         .Log(ex);
            // Besides going through the logger, reports the exception directly with the user and
            // organization attached as properties.
            Crashes.TrackError(ex, new Dictionary<string, string> { { "Username", userName }, { "Organization", organizationName } });
        }
    }

    [ExcludeFromCodeCoverage]
    public class TelretiaLogger : ILogger
    {
        public void Log(Exception ex)
        {
            Crashes.TrackError(ex);
        }

        /// <summary>
        /// Attaches the three strings as named properties to the reported error.
        /// </summary>
        public void Log(Exception ex, string filename, string where, string issue)
        {
            Crashes.TrackError(ex, new Dictionary<string, string> { { "Filename", filename }, { "Where", where }, { "Issue", issue } });
        }
    }
}
