// Stand-in for the Microsoft.AppCenter.Analytics and Microsoft.AppCenter.Crashes packages, which are
// not served: the calls 003 makes, plain. Nothing is recorded or sent.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
        }
    }
}
