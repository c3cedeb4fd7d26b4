/*
 * Holds a contact: first and last name, a CustomKey string, and arrays of phone, email, SMS and
 * address entries typed by their interfaces. ContactGroups is held as plain strings.
 */
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Models
{
    public class ContactModel : IContactModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CustomKey { get; set; }
        public IPhoneModel[] Phones { get; set; }
        public IEmailModel[] Emails { get; set; }
        public ISMSModel[] SMSes { get; set; }
        public IAddressModel[] Addresses { get; set; }
        public string[] ContactGroups { get; set; }
    }
}
