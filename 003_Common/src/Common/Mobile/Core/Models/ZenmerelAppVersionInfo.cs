/*
 * Holds the major and minor app version parts as strings, not numbers.
 */
using System.Diagnostics.CodeAnalysis;

namespace Common.Mobile.Core.Models
{
	[ExcludeFromCodeCoverage]
	public class ZenmerelAppVersionInfo
	{
		public string AppMajorVersion { get; set; }
		public string AppMinorVersion { get; set; }
	}
}
