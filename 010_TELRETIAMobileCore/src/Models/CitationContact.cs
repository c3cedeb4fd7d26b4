/*
 * Citation contact stored in SQLite under an auto-increment SqliteId key. It holds identity and
 * descriptive fields, plus address, phone, caution and trespass lists that [Ignore] keeps out of
 * the table's columns.
 */
using TELRETIA.Dto;
using SQLite;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models
{
	[ExcludeFromCodeCoverage]
	public class CitationContact
	{
		[PrimaryKey, AutoIncrement]
		public int SqliteId { get; set; }

		public bool IsDriversLicenseScan { get; set; }
		/// <summary>
		/// Nullable, so a contact can have no minor status at all, unlike DateOfBirth, which always
		/// holds a DateTime value.
		/// </summary>
		public bool? IsMinor { get; set; }
		public int FieldDefGroupId { get; set; }
		public bool DigitalMediaHasBeenChanged { get; set; }
		public string ODBCContactId { get; set; }
		public string CitationId { get; set; }
		public int EntityId { get; set; }
		public int? MasterNameId { get; set; }
		public string FirstName { get; set; }
		public string MiddleName { get; set; }
		public string LastName { get; set; }
		public DateTime DateOfBirth { get; set; }
		public DateTime RecordDate { get; set; }
		public int? ContactTypeId { get; set; }
		public string ContactType { get; set; }

		/// <summary>
		/// Builds a display name from the non-blank names: first "Ann" and last "Lee" give "Lee,
		/// Ann"; only one of them gives that name alone; neither gives "Unknown Name". MiddleName
		/// is never used.
		/// </summary>
		public string FullName
		{
			get
			{
				var hasFirstName = !string.IsNullOrWhiteSpace(FirstName);
				var hasLastName = !string.IsNullOrWhiteSpace(LastName);

				if (hasFirstName && hasLastName) return LastName + ", " + FirstName;
				if (hasFirstName) return FirstName;
				if (hasLastName) return LastName;
				return "Unknown Name";
			}
		}

		public bool? IsInactive { get; set; }
		public string Email { get; set; }
		public string digitalMedia { get; set; }

		/// <summary>
		/// These lists are not table columns; they stay null unless something sets them.
		/// </summary>
		[Ignore]
		public List<EntityAddress> Addresses { get; set; }
		[Ignore]
		public List<EntityPhone> PhoneNumbers { get; set; }
		[Ignore]
		public List<MasterEntityUseCaution> MasterUseCautions { get; set; }
		[Ignore]
		public List<EntityUseCaution> EntityUseCautions { get; set; }

		public string DriversLicenseNumber { get; set; }
		public string DriversLicenseState { get; set; }
		public string SSNumber { get; set; }
		public int? GenderId { get; set; }
		public string Gender { get; set; }
		public int? ApproxAgeId { get; set; }
		public string ApproxAge { get; set; }
		public int? BuildId { get; set; }
		public string Build { get; set; }
		public int? RaceEthnicityId { get; set; }
		public string RaceEthnicity { get; set; }
		public int? HairColorId { get; set; }
		public string HairColor { get; set; }
		public int? DemeanorId { get; set; }
		public string Demeanor { get; set; }
		public int? EyeColorId { get; set; }
		public string EyeColor { get; set; }
		public string Clothing { get; set; }
		public int? Age { get; set; }
		public int? AgeRange { get; set; }
		public int? Height { get; set; }
		public int? HeightRange { get; set; }
		public decimal? Weight { get; set; }
		public int? WeightRange { get; set; }

		[Ignore]
		public List<EntityTrespass> Trespasses { get; set; }
	}
}
