/*
 * Bit tests for the TechnologyType flags enum, each with a nullable overload that returns false
 * for null, so callers need no null check.
 */
using TELRETIA.Common.Enums;

namespace TELRETIA.Common.Enums
{
	public static class TechnologyTypeExtensions
	{

		public static bool HasMoreThanOneTechnologySet(this TechnologyType technologyType)
		{
			// Subtracting one clears the lowest set bit and sets the bits below it, so the AND is
			// non-zero only if a second bit remains: 0b0101 & 0b0100 gives 0b0100, which is true,
			// but 0b0100 & 0b0011 gives 0, which is false. Zero gives 0 & -1 = 0, which is false.
			return (technologyType & (technologyType - 1)) != 0;
		}

		public static bool HasBarcodeFlag(this TechnologyType technologyType)
		{
			return technologyType.HasFlag(TechnologyType.Barcode);
		}

		public static bool HasBarcodeFlag(this TechnologyType? technologyType)
		{
			return technologyType != null && technologyType.Value.HasBarcodeFlag();
		}

		public static bool HasBeaconFlag(this TechnologyType technologyType)
		{
			return technologyType.HasFlag(TechnologyType.Beacon);
		}

		public static bool HasBeaconFlag(this TechnologyType? technologyType)
		{
			return technologyType != null && technologyType.Value.HasBeaconFlag();
		}

		public static bool HasGeolocationFlag(this TechnologyType technologyType)
		{
			return technologyType.HasFlag(TechnologyType.Geolocation);
		}

		public static bool HasGeolocationFlag(this TechnologyType? technologyType)
		{
			return technologyType != null && technologyType.Value.HasGeolocationFlag();
		}

		public static bool HasNfcFlag(this TechnologyType technologyType)
		{
			return technologyType.HasFlag(TechnologyType.Nfc);
		}

		public static bool HasNfcFlag(this TechnologyType? technologyType)
		{
			return technologyType != null && technologyType.Value.HasNfcFlag();
		}

		public static bool HasMoreThanOneRequiredTechnologySet(this TechnologyType? technologyType)
		{
			// The null check comes first, so the lifted & and - operators only run on a value, and
			// the same lowest-bit test applies.
			return technologyType != null && (technologyType & (technologyType - 1)) != 0;
		}

		public static bool HasOneRequiredTechnologySet(this TechnologyType? technologyType)
		{
			// A lifted comparison with null is false, so null and zero both fail here, and the
			// result is true only when exactly one bit is set.
			return technologyType > 0 && !technologyType.HasMoreThanOneRequiredTechnologySet();
		}

	}
}
