using System;
using System.Linq;
using SQLite;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Ties a user to one device login and its Firebase token used for push delivery.
    /// </summary>
    public class UserMobileDevice
    {
        public int Id { get; set; }
        public int? UserId { get; set; }

        //local device, auto generated
        public string DeviceId { get; set; }//this is local, and unique to this mobile device login

        //from firebase
        public string FirebaseToken { get; set; }//this data is sent to firebase cloud servers for push notifications

        public DateTime RecordDate { get; set; }
    }
}
