/*
 * Describes one phone number on a contact, with its id, a dial macro, an integer phone type and a
 * TDD flag.
 */
namespace TELRETIA.Application.CodeRed.Interface
{
    public interface IPhoneModel
    {
        int ContactPhoneID { get; set; }
        string PhoneNumber { get; set; }
        string DialMacro { get; set; }
        int PhoneType { get; set; }
        bool TDD { get; set; }
    }
}
