namespace TELRETIA.Domain
{
    /// <summary>
    /// The server's location address entity, which TELRETIA.Dto.LocationAddress names beside its usings;
    /// the mobile code reads none of its members.
    /// </summary>
    public class LocationAddress
    {
    }
}
