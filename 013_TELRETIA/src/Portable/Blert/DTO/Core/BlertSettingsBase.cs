namespace TELRETIA.Portable.Blert.DTO.Core
{
    /// <summary>
    /// ** Not designed to be used directly **
    /// Provides optional properties that can be used by DTO's including
    /// Result and Filter dto's..
    /// </summary>
    public abstract class BlertSettingsBase
    {
        /// <summary>
        /// Shared by the filter and result shapes; a null GroupId means no group was given.
        /// </summary>
        public int AddonId { get; set; }
        public int? GroupId { get; set; }
        public string JsonResultProperties { get; set; }
    }
}
