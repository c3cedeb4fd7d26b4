/*
 * GroupModule enables one module for a group, with an optional custom label for that module.
 */
namespace TELRETIA.Dto
{
    public class GroupModule
    {
        public bool IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public int Id { get; set; }
        public int GroupId { get; set; }
        public int ModuleId { get; set; }
        public string ModuleCustomLabel { get; set; }
    }
}
