/*
 * Describes one postal address stored on a contact, keyed by ContactAddressID, with Zip held as a
 * string and Zip4 as an int.
 */
namespace TELRETIA.Application.CodeRed.Interface
{
    public interface IAddressModel
    {
        int ContactAddressID { get; set; }
        string StreetAddress { get; set; }
        string City { get; set; }
        string State { get; set; }
        string Zip { get; set; }
        int Zip4 { get; set; }
        string Fips { get; set; }
    }
}
