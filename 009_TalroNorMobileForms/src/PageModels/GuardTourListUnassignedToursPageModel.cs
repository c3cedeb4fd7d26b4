/*
 * Keeps only tours whose AssignedOfficers is null, empty or whitespace. IsAssignedTo can never
 * match such a tour for any officer.
 */
using System.Collections.Generic;
using System.Linq;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.GuardTour;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Tours no officer is assigned to.
    /// </summary>
    public class GuardTourListUnassignedToursPageModel : GuardTourListTabPageModelBase
    {
        public GuardTourListUnassignedToursPageModel(IGuardTourData guardTourData) : base(guardTourData)
        {
        }

        protected override IEnumerable<GuardTourModel> Filter(IEnumerable<GuardTourModel> guardTours)
        {
            return guardTours.Where(t => string.IsNullOrWhiteSpace(t.AssignedOfficers));
        }
    }
}
