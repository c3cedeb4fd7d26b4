/*
 * Records whether a dispatch officer was added or removed. 0 means removed.
 */
namespace TELRETIA.Portable.DTO.DTO
{
	public enum DispatchNotificationAction
	{
		DispatchOfficerRemoved = 0,
		DispatchOfficerAdded = 1
	}
}
