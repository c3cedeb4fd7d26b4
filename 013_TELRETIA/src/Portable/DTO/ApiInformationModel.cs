/*
 * Carries API identity and release details, all as strings, including the release date.
 */
using System;

namespace TELRETIA.Portable.DTO
{
    public class ApiInformationModel
    {
        public String WebApiGuid { get; set; }
        public String Version { get; set; }
        public String ReleaseDate { get; set; }
        public String UniqueId { get; set; }
    }
}
