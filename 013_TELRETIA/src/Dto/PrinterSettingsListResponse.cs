/*
 * Response wrapper that pairs a list of printer settings with a status, for returning settings
 * from a service call.
 */
using System.Collections.Generic;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Dto
{
    public class PrinterSettingsListResponse
    {
        public PrinterSettingsListResponse()
        {
            // Creating the status and its error list up front lets callers append errors at once,
            // and the settings list starts empty rather than null.
            ResponseStatus = new ResponseStatus();
            ResponseStatus.Errors = new List<ResponseError>();
            PrinterSettingsResponse = new List<PrinterSettings>();
        }
        public List<PrinterSettings> PrinterSettingsResponse { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
