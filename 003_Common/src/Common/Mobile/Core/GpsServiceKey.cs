/*
 * Exposes two fixed string keys as read-only static properties backed by private fields.
 */
namespace Common.Mobile.Core
{
    public static class GpsServiceKey
    {
        static readonly string _telretia = "TELRETIA";
        static readonly string _prirotix = "Prirotix";

        public static string Telretia => _telretia;
        public static string Prirotix => _prirotix;
    }
}
