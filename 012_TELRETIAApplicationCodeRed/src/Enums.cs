/*
 * Enumerations shared by the clients: Function selects the request built inside each GetResponse,
 * while Language and Voice choose the text-to-speech settings.
 */
namespace TELRETIA.Application.CodeRed
{
    public enum Function
    {
        Create,
        Update,
        Get,
        Delete,
        Count,
        Launch
    }

    public enum Language
    {
        Spanish,
        English
    }

    public enum Voice
    {
        Male,
        Female
    }
}
