/*
 * Kinds of client session, numbered 0 to 11; Enterprise is 0, the default value.
 */
namespace TELRETIA.Common.Enums
{
    public enum SessionType
    {
        Enterprise = 0,
        Dispatch = 1,
        Mobile = 2,
        Blert = 3,
        BlertWebsite = 4,
        Admin = 5,
        Analytics360 = 6,
        ITrak = 7,
        Api = 8,
        NibrsMicroFrontEnd = 9,
        Smartsquad = 10,
        DispatchMobile = 11,
    }
}
