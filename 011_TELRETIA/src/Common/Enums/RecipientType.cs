/*
 * Byte-backed recipient kinds for a message: an email address or a phone number.
 */
namespace TELRETIA.Common.Enums
{
    public enum RecipientType : byte
    {
		Email = 1,
        PhoneNumber = 2
    }
}
