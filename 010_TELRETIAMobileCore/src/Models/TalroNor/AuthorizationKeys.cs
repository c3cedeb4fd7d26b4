/*
 * Holds one string constant named for authentication data.
 */
namespace TELRETIA.Mobile.Core.Models.TalroNor
{
    public static class AuthorizationKeys
    {
        public const string AUTHENTICATION_DATA_KEY = "AUTHENTICATION_DATA_KEY_PLACEHOLDER";
    }
}
