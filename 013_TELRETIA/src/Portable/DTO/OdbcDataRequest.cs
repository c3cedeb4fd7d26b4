/*
 * Service request with the details for an ODBC connection: an organizing name, a DLL's version,
 * file name and relative path, first and last names, the DSN with its username and password, an id
 * kept as text and an optional group id.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Portable.DTO
{   
    public class ODBCDataRequest : IServiceDto
    {
        public string OrganizingName { get; set; }
        public string DLLVersion { get; set; }
        public string DLLFilename { get; set; }
        public string DLLRelativePath { get; set; }

        public string Firstname { get; set; }
        public string Lastname { get; set; }

        public string DSN { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string ID { get; set; }
        public int? GroupId { get; set; }
    }
}
