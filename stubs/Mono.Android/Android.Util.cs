// Stand-in for Mono.Android's Android.Util namespace: the log. Headless: log lines go to the trace
// listeners as "level/tag: message".
using System.Diagnostics;

namespace Android.Util
{
    public static partial class Log
    {
        public static void Debug(string tag, string msg) => Trace.WriteLine($"D/{tag}: {msg}");

        public static void Info(string tag, string msg) => Trace.WriteLine($"I/{tag}: {msg}");

        public static void Warn(string tag, string msg) => Trace.WriteLine($"W/{tag}: {msg}");
    }
}
