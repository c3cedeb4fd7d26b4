/*
 * Selects contact history by group, contact, master contact and user; all of them are optional.
 */
namespace TELRETIA.Dto
{
    public class ContactHistoryRequest
    {
        public int? GroupId { get; set; }

        public int? ContactId { get; set; }

        public int? MasterContactId { get; set; }

        public int? UserId { get; set; }
    }
}
