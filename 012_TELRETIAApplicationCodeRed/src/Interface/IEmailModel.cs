/*
 * Describes one email address on a contact, with its id and an integer type code.
 */
namespace TELRETIA.Application.CodeRed.Interface
{
    public interface IEmailModel
    {
        string EmailAddress { get; set; }
        int EmailID { get; set; }
        int EmailType { get; set; }
    }
}
