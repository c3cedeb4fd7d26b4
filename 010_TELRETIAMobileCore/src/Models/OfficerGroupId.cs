/*
 * Plain pair of an officer ID and a group ID.
 */
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models
{
    [ExcludeFromCodeCoverage]
    public class OfficerGroupId
    {
        public int OfficerId { get; set; }

        public int GroupId { get; set; }
    }
}
