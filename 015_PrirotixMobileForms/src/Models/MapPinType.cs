/*
 * Two pin categories, User and Incident, with implicit values 0 and 1.
 */
namespace Prirotix.Mobile.Forms.Models
{
    public enum MapPinType
    {
        User,
        Incident
    }
}
