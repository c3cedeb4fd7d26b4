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
        private readonly IUserData _userData;

        public GuardTourListMyToursPageModel(IGuardTourData guardTourData, IUserData userData) : base(guardTourData)
        {
            _userData = userData;
        }

        protected override IEnumerable<GuardTourModel> Filter(IEnumerable<GuardTourModel> guardTours)
        {
            // The session's user, read back from the device, has no person: the officer's own is
            // stored apart at the login.
            var person = CurrentUser?.Person ?? _userData.GetPerson();
            var officerName = person == null ? null : $"{person.FirstName} {person.LastName}";
            return guardTours.Where(t => IsAssignedTo(t, officerName));
        }
    }
}
