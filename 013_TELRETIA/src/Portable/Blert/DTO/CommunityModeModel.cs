/*
 * Describes one community mode with its title, editability, active state, notification text and
 * the security categories it offers; the category list is not created here and starts null.
 */
using System.Collections.Generic;

namespace TELRETIA.Portable.Blert.DTO
{
    public class CommunityModeModel
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public bool IsEditable { get; set; }
        public List<SecurityCategoryDTO> SecurityCategories { get; set; }
        public bool IsInactive { get; set; }
        public string NotificationMessage { get; set; }
    }
}
