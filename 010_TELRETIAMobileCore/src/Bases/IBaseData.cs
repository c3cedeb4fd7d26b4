/*
 * Contract for data classes; BaseData implements ClearFeatureFlags as an empty virtual method.
 */
namespace TELRETIA.Mobile.Core.Bases
{
    public interface IBaseData
    {
        void ClearFeatureFlags();
    }
}
