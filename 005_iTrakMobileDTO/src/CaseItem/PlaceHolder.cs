/*
 * Declares an empty class with no members in this namespace.
 */
namespace iTrak.Mobile.DTO.CaseItem
{
    public class PlaceHolder
    {
    }
}
