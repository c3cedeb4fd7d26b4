/*
 * Data-size units in ascending order, from Byte (0) up to YB (8).
 */
namespace System
{
	public enum SizeUnits
	{
		Byte, KB, MB, GB, TB, PB, EB, ZB, YB
	}
}
