using System.Collections.Generic;
using System.Linq;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.GuardTour;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Tours assigned to the signed-in officer.
    /// </summary>
    public class GuardTourListMyToursPageModel : GuardTourListTabPageModelBase
    {
        public GuardTourListMyToursPageModel(IGuardTourData guardTourData) : base(guardTourData)
        {
        }

        protected override IEnumerable<GuardTourModel> Filter(IEnumerable<GuardTourModel> guardTours)
        {
            var person = CurrentUser?.Person;
            var officerName = person == null ? null : $"{person.FirstName} {person.LastName}";
            return guardTours.Where(t => IsAssignedTo(t, officerName));
        }
    }
}
