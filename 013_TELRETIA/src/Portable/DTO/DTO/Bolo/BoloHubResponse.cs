/*
 * Reports a BOLO action for one user, with the affected report ID when there is one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Portable.DTO.DTO.Bolo 
{
    [ExcludeFromCodeCoverage]
    public class BoloHubResponse
    {
        public int UserId { get; set; }  
        public Guid? ReportId { get; set; }
        public BoloActionType Action { get; set; }
    }
}
