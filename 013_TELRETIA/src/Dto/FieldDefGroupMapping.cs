/*
 * FieldDefGroupMapping gives one group its own settings for one field. These are required and
 * visible flags, separate mobile flags, and a custom label.
 */
using SQLite;

namespace TELRETIA.Dto
{
    public class FieldDefGroupMapping
    {
        /// <summary>
        /// Id is a supplied primary key, not generated, so each mapping needs a distinct value.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        public string RecordDate { get; set; }
        public int Recorder { get; set; }
        public int GroupId { get; set; }
        public int FieldDefFieldId { get; set; }
        public bool IsRequired { get; set; }
        public bool IsVisible { get; set; }
        public string CustomLabel { get; set; }
        public bool IsMobileRequired { get; set; }
        public bool IsMobileVisible { get; set; }
    }
}
