/*
 * Describes one SMS number on a contact, with its id and a numeric cell provider id.
 */
namespace TELRETIA.Application.CodeRed.Interface
{
    public interface ISMSModel
    {
        int ContactSMSID { get; set; }
        string SMSNumber { get; set; }
        int CellProviderID { get; set; }
    }
}
