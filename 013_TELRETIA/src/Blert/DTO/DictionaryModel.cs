using TELRETIA.Dto.Interface;
using System;

namespace TELRETIA.Blert.DTO
{
    /// <summary>
    /// Provides a Json compatible object to support data requests from mobile clients.
    /// </summary>
    public class DictionaryModel : IVersionedDto
    {
        /// <summary>
        /// General lookup value; alert rows use it for status and category.
        /// </summary>
        public int ID { get; set; }
        public bool IsInactive { get; set; }
        public DateTime RecordDate { get; set; }
        public int Recorder { get; set; }
        public string Value { get; set; }
        public string Abbreviation { get; set; }
        public int Version { get; protected set; }

        public DictionaryModel()
        {
            Version = 1;
        }
    }
}
