/*
 * Beacon distance bands; Unknown is zero and so is the default.
 */
namespace Common.Mobile.Core.Interfaces
{
    public enum EnumBeaconProximity
    {
		Unknown,
		Immediate,
		Near,
		Far
	}
}
