/*
 * Summarizes a guard tour schedule, giving the group and area-beat-sector names as text beside
 * their ids, along with the creator's name.
 */
using System;
using Newtonsoft.Json;

namespace TELRETIA.Portable.DTO.GuardTour
{
    public class GuardTourUnscheduleSummary
    {
        /// <summary>
        /// JsonProperty renames this key to "Id" in JSON, so serialized data carries it under that
        /// name.
        /// </summary>
        [JsonProperty("Id")]
        public int GuardTourScheduleId { get; set; }
        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int GroupId { get; set; }
        public int? AreaBeatSectorId { get; set; }
        public string Group { get; set; }
        public string AreaBeatSector { get; set; }
        public string TourCreator { get; set; }
    }
}
