using SQLite;

namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// A group of sites; it is offered wherever a site is chosen. Kept in its own table.
    /// </summary>
    [Table("PropertyGroup")]
    public class PropertyGroup : Property
    {
    }
}
