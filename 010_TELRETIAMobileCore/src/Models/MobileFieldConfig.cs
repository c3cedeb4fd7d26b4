/*
 * Field display settings: a name, whether the field is visible, and whether input is required.
 */
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models
{
	[ExcludeFromCodeCoverage]
	public class MobileFieldConfig
	{
		public string Name { get; set; }
		public bool IsVisible { get; set; }
		public bool IsRequired { get; set; }

		public string FieldControlId { get; set; }
		public int FieldDefFieldId { get; set; }

		/// <summary>
		/// Returns a visible, optional field; FieldControlId stays null when none is passed.
		/// </summary>
		public static MobileFieldConfig DefaultConfig(string text, string fieldControlId = null)
		{
			var config = new MobileFieldConfig
			{
				Name = text,
				IsVisible = true,
				IsRequired = false
			};
			if (fieldControlId != null)
			{
				config.FieldControlId = fieldControlId;
			}
			return config;
		}

		/// <summary>
		/// Same as DefaultConfig, except IsRequired is true; both factories leave FieldDefFieldId
		/// at 0.
		/// </summary>
		public static MobileFieldConfig RequiredConfig(string text, string fieldControlId = null)
		{
			var config = new MobileFieldConfig
			{
				Name = text,
				IsVisible = true,
				IsRequired = true
			};
			if (fieldControlId != null)
			{
				config.FieldControlId = fieldControlId;
			}
			return config;
		}
	}
}
