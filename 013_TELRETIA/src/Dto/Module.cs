/*
 * Describes an application module with a name, custom label, visibility, Sort value, description
 * and fk_MenuItem; IsInactive and IsVisible are plain bools that default to false.
 */
namespace TELRETIA.Dto
{
    public class Module 
    {
        public bool IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int? Recorder { get; set; }
        public int? ID { get; set; }
        public string Name { get; set; }
        public string CustomLabel { get; set; }
        public bool IsVisible { get; set; }
        public int? fk_MenuItem { get; set; }
        public int? Sort { get; set; }
        public string Description { get; set; }
    }
}
