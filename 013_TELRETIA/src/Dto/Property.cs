/*
 * Flat record for one item of property tied to a report. It holds item details, values,
 * disposition and recovery data, and keeps each lookup as a nullable numeric id next to its
 * display text.
 */
using System;

using SQLite;
using System.ComponentModel.DataAnnotations;
using TELRETIA.Dto.Interface;

using TELRETIA.Portable.DTO;

namespace TELRETIA.Dto
{
	public class Property
	{
		public Guid ReferenceId { get; set; }

		public int Recorder { get; set; }

		public bool IsInactive { get; set; }

		public int PropertyId { get; set; }

		/// <summary>
		/// ReportId is a Guid here, while Report.Id and PropertyHistory.ReportId are strings, so a
		/// conversion is needed when matching them.
		/// </summary>
		public Guid ReportId { get; set; }

		public DateTime RecordDate { get; set; }

		public int? GroupId { get; set; }

		public string Description { get; set; }

		public string Brand { get; set; }

		public string Model { get; set; }

		public string Upc { get; set; }

		public string SerialNumber { get; set; }

		public string Size { get; set; }

		/// <summary>
		/// Value and Quantity are nullable, so an unset amount stays distinct from zero.
		/// </summary>
		public decimal? Value { get; set; }

		public int? Quantity { get; set; }

		public string Note { get; set; }

		/// <summary>
		/// From here on, each lookup is a nullable id followed by its text, for example
		/// PropertyCategoryId and PropertyCategory. Nothing in this class links the two, so setting
		/// one leaves the other unchanged.
		/// </summary>
		public int? PropertyDispositionId { get; set; }

		public string PropertyDisposition { get; set; }

		public int? PropertyCategoryId { get; set; }

		public string PropertyCategory { get; set; }

		public int? PropertyTypeId { get; set; }

		public string PropertyType { get; set; }

		public int? UcrPropertyCodeId { get; set; }

		public string UcrPropertyCode { get; set; }

		public int? PropertyColorId { get; set; }

		public string PropertyColor { get; set; }

		public int? OwnerShipId { get; set; }

		public string OwnerShip { get; set; }

		/// <summary>
		/// IsDamaged is a plain flag, and Damage holds the free-text description beside it.
		/// </summary>
		public bool IsDamaged { get; set; }

		public string Damage { get; set; }

		/// <summary>
		/// Recovery amount and date are both nullable and stay null until a recovery is recorded.
		/// </summary>
		public decimal? RecoveredValue { get; set; }

		public DateTime? RecoveredDate { get; set; }

		public string ReferenceNo { get; set; }

		/// <summary>
		/// PropertyOnHandLocation sits beside the IsPropertyOnHand flag, and nothing here ties the
		/// two together.
		/// </summary>
		public bool IsPropertyOnHand { get; set; }

		public string PropertyOnHandLocation { get; set; }
		public string thumbnail { get; set; }

	}
}
