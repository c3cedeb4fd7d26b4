/*
 * Record kinds a DesignFieldInfo can describe; Part is the only one.
 */
namespace iTrak.Mobile.DTO
{
    public enum DesignRecordType
    {
        Part
    }
}
