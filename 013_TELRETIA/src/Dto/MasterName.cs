/*
 * Holds a master name record with personal, address, physical-description, licence, business and
 * contact fields, stored in the SQLite table MasterName. Six related collections travel with it as
 * lists when serialized. They are Ignore-marked, so sqlite-net keeps them out of this table, and
 * they have to be saved and loaded apart from the row.
 */
using System.Collections.Generic;
using SQLite;

namespace TELRETIA.Dto
{
    [Table("MasterName")]
   public class MasterName
   {
      public bool ? IsInactive { get; set; }
	  public string RecordDate { get; set; }
	  public int ? Recorder { get; set; }
	  public int ?  Id { get; set; }
	  public int ? EntityTypeId { get; set; }
	  public string FirstName { get; set; }
	  public string MiddleName { get; set; }
	  public string LastName { get; set; }
	  public string DateOfBirth { get; set; }
	  public string StreetNumber { get; set; }
	  public int ? DirectionId { get; set; }
	  public string Street { get; set; }
	  public int ? StreetTypeId { get; set; }
	  public string Apartment { get; set; }
	  public string City { get; set; }
	  public string State { get; set; }
	  public string ZIP { get; set; }
	  public string Country { get; set; }
	  public string Clothing { get; set; }
	  public int ? BuildId { get; set; }
	  public int ? DemeanorId { get; set; }
	  public int ? AgeId { get; set; }
	  public int ? GenderId { get; set; }
	  public int ? RaceId { get; set; }
	  public int ? HairColorId { get; set; }
	  public int ? EyeColorId { get; set; }
	  public int ? Height { get; set; }
	  public decimal? Weight { get; set; }
	  public string DriversLicenseNumber { get; set; }
	  public string DriversLicenseState { get; set; }
	  public string Business { get; set; }
	  public string Title { get; set; }
	  public string BadgeNumber { get; set; }
	  public int ? AgencyId { get; set; }
	  /// <summary>
	  /// Both soundex fields are plain stored strings; nothing in this class computes them from
	  /// FirstName or LastName.
	  /// </summary>
	  public string firstnamesoundex { get; set; }
	  public string lastnamesoundex { get; set; }
	  public string SSNumber { get; set; }
	  public string BusinessNumber { get; set; }
	  public string Notes { get; set; }
	  public bool ? IsFromVisitorInformation { get; set; }
	  public int ? BusinessType { get; set; }
	  public string Email { get; set; }
	  public int? DepartmentId { get; set; }

	  /// <summary>
	  /// No constructor sets up any of these lists, so each is null until assigned; check for null
	  /// before adding items or looping over one.
	  /// </summary>
	  [Ignore]
	  public List<Entity> Entities { get; set; }

	  [Ignore]
	  public List<MasterEntityPhone> MasterPhones { get; set; }

	  [Ignore]
	  public List<MasterEntityAddress> MasterAddresses { get; set; }

	  [Ignore]
	  public List<MasterVehicle> MasterVehicles { get; set; }

	  [Ignore]
	  public List<MasterEntityUseCaution> UseCaution { get; set; }

	  [Ignore]
	  public List<EntityTrespass> Trespasses { get; set; }
   }
}
