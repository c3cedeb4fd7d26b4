using System;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Blert.DTO
{
    /// <summary>
    /// Provides a Json compatible object to support data requests from mobile clients.
    /// </summary>
    public class BeaconIdentificationModel 
    {
        /// <summary>
        /// Beacon identity given by ProximityUid, Major and Minor; Location is copied onto grid
        /// rows.
        /// </summary>
        public string Location { get; set; }
        public Guid ProximityUid { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public double Accuracy { get; set; }
        public int Version { get; protected set; }

        public BeaconIdentificationModel()
        {
            Version = 1;
        }
    }
}
