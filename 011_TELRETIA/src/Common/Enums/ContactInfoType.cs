/*
 * Kinds of contact information: Email is 1 and Phone is 2.
 */
namespace TELRETIA.Common.Enums
{
    public enum ContactInfoType
    {
        Email = 1,

        Phone = 2,
    }
}
