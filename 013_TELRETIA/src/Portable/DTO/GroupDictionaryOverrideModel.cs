/*
 * Links a dictionary name to a group. Nullable ids point at either a system dictionary or a group
 * dictionary, with a recorder id and record date, and Group holds the related group.
 */
using System;

namespace TELRETIA.Portable.DTO
{
    public class GroupDictionaryOverrideModel
    {
        public int Id { get; set; }
        public int? GroupId { get; set; }
        public string DictionaryName { get; set; }        
        public int? SystemDictionaryId { get; set; }        
        public int? GroupDictionaryId { get; set; }
        public int? Recorder { get; set; }
        public DateTime RecordDate { get; set; }

        public GroupModel Group { get; set; }
    }
}
