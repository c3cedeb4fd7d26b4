/*
 * Empty class: it declares no members and holds no data.
 */
namespace iTrak.Mobile.DTO.Properties.en_US
{
    public class PlaceHolder
    {
    }
}
