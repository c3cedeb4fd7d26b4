/*
 * Holds the two settings that SetupConfig copies into GoogleFirebaseDynamicLink.
 */
namespace TELRETIA.Common.Utilities.Google.Api.Firebase.Entity
{
    public class FirebaseConfigInfo 
    {
        public string FireBaseShortLink { get; set; }
        public string ApiKey { get; set; }
    }
}
