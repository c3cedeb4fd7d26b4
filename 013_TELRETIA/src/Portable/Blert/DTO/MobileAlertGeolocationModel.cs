/*
 * Holds one position sample in a mobile alert's track, linked to its alert by MobileAlertID, with
 * heading, whole-number elevation and accuracy, and a record time.
 */
using System;

namespace TELRETIA.Portable.Blert.DTO
{
    public class MobileAlertGeolocationModel
    {
        public int ID { get; set; }
        public int MobileAlertID { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Heading { get; set; }
        public int Elevation { get; set; }
        public int Accuracy { get; set; }
        public DateTime RecordDate { get; set; }
    }
}
