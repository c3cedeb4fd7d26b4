/*
 * Pairs a user key and a dispatch call key with the DispatchNotificationAction to apply.
 */
using System;

namespace TELRETIA.Portable.DTO.DTO
{
    public class DispatchNotificationRequest  
    {
        public int fk_User { get; set; }
        public DispatchNotificationAction Action { get; set; }
        public int fk_DispatchCall { get; set; }
    }
}
