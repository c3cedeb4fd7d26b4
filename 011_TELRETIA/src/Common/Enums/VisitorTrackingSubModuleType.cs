/*
 * Numbers the three visitor tracking sub-modules from 1 to 3.
 */
namespace TELRETIA.Common.Enums
{
    public enum VisitorTrackingSubModuleType
    {
        VisitorTracking = 1, 
        AddVisitor =2 ,
        VisitorSearch = 3
    }
}
