/*
 * Holds one key/value setting for an addon, identified by AddonId, with record date, recorder and
 * inactive flag.
 */
using System;

namespace TELRETIA.Portable.DTO
{
    public class AddonSettingModel
    {
        public Int32 ID { get; set; }
        public Boolean IsInactive { get; set; }
        public DateTime RecordDate { get; set; }
        public Int32 Recorder { get; set; }
        public String Key { get; set; }
        public String Value { get; set; }
        public Int32 AddonId { get; set; }
    }
}
