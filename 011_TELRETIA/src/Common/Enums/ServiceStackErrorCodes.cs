/*
 * Error codes; LicenseIsInvalid is 0, so an unset code reads as it.
 */
namespace TELRETIA.Common.Enums
{
    public enum ServiceStackErrorCodes
    {
        LicenseIsInvalid = 0,
        GeneralRetrievalError = 1,
        GeneralSavingError = 2,
        DatabaseSavingError =3
    }
}
