/*
 * Carries a community member's profile with record and modified times in local and UTC form, name,
 * email, ID number, an optional picture media ID and device info. It implements IVersionedDto, but
 * nothing here sets Version, so a new instance reports 0.
 */
using TELRETIA.Dto.Interface;
using System;

namespace TELRETIA.Portable.Blert.DTO
{
    public class CommunityProfileDTO : IVersionedDto
    {
        public int ProfileID { get; set; }
        public DateTime RecordDate { get; set; }
        public DateTime RecordDateUTC { get; set; }
        public DateTime ModifiedDate { get; set; }
        public DateTime ModifiedDateUTC { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string IdentificationNumber { get; set; }
        public MobileDeviceDTO DeviceInfo { get; set; }
        public Guid? DigitialMediaID { get; set; }
        public bool ShouldLoadDeviceInfo { get; set; }
        public string DeviceID { get; set; }
        /// <summary>
        /// Nullable, so an unknown saved state can be told apart from false.
        /// </summary>
        public bool? IsProfileSaved { get; set; }
        public int Version { get; protected set; }
    }
}
