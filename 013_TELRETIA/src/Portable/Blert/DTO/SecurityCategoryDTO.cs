/*
 * Describes a security category with its name, icon media reference, active state, recorder and
 * record date, group, use ID, override link and whether anonymous reports are allowed.
 */
using System;

namespace TELRETIA.Portable.Blert.DTO
{
    public class SecurityCategoryDTO
    {
        public int ID { get; set; }
        public string IconDigitalMedia { get; set; }
        public string Name { get; set; }
        public bool IsInactive { get; set; }
        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }
        public int SecurityCategoryUseId { get; set; }
        public bool IsAnonymousAllowed { get; set; }
        public int OverridesSystemCategoryId { get; set; }
        public int GroupId { get; set; }
    }
}
