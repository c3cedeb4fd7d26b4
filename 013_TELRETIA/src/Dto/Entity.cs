/*
 * Entity holds one name record: name, address, physical description, identification, contact
 * details and flags. sqlite-net stores it in a local table named "Entity". Each plain property
 * becomes a column, and each [Ignore] property lives only on the object. Most lookup values are
 * nullable ints whose names start with fk_. Dates, ZIP and similar values are kept as strings.
 * Yes/no flags are nullable bools, so an unset flag reads null rather than false. The related
 * phones, vehicles, violations, addresses, trespasses and master records travel with the object
 * but are not columns of this table.
 */
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.DTO;
using SQLite;
using System.Collections.Generic;

namespace TELRETIA.Dto
{
    [Table("Entity")]
    public class Entity
    {
        /// <summary>
        /// Only four collections start as empty lists here. UseCaution, citations, MasterAddresses,
        /// Trespasses, address, MasterAddress and MasterName stay null until assigned, so code that
        /// reads them must check for null first.
        /// </summary>
        public Entity()
        {
            vehicles = new List<Vehicle>();
            phones = new List<EntityPhone>();
            citationviolations = new List<ReportViolation>();
            Addresses = new List<EntityAddress>();
        }

        /// <summary>
        /// sqlite-net leaves this auto-increment key out of the insert and writes the generated
        /// rowid back into SqliteId afterwards, so a new record should carry null here.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int? SqliteId { get; set; }
        public bool? IsInactive { get; set; }
        public string RecordDate { get; set; }
        public int? Recorder { get; set; }
        /// <summary>
        /// This is a separate plain column from SqliteId and is not nullable, so it reads 0 until
        /// something sets it.
        /// </summary>
        public int pk_Entity { get; set; }
        public string fk_Report { get; set; }
        public int? fk_ContactType { get; set; }
        public int? fk_EntityType { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string DateOfBirth { get; set; }
        public string StreetNumber { get; set; }
        public int? fk_Direction { get; set; }
        public string Street { get; set; }
        public int? fk_StreetType { get; set; }
        public string Apartment { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZIP { get; set; }
        public string Clothing { get; set; }
        public int? fk_Build { get; set; }
        public int? fk_Demeanor { get; set; }
        public int? fk_Gender { get; set; }
        public int? fk_Race { get; set; }
        public int? fk_HairColor { get; set; }
        public int? fk_EyeColor { get; set; }
        /// <summary>
        /// Height is a whole number and Weight a decimal; both are null when not recorded.
        /// </summary>
        public int? Height { get; set; }
        public decimal? Weight { get; set; }
        public string DriversLicenseNumber { get; set; }
        public string DriversLicenseState { get; set; }
        public string Business { get; set; }
        public string Title { get; set; }
        public string BadgeNumber { get; set; }
        public int? fk_Agency { get; set; }
        public int? fk_Age { get; set; }
        public int? fk_MasterName { get; set; }
        public bool? IsInjured { get; set; }
        public bool? IsArrested { get; set; }
        public bool? IsForceUsed { get; set; }
        public bool? IsTrespasser { get; set; }
        public bool? IsRestrained { get; set; }
        public string SSNumber { get; set; }
        public string ForceComments { get; set; }
        public string Notes { get; set; }
        public string Country { get; set; }
        public string UpdateDate { get; set; }
        public string RefUpdateDate { get; set; }
        public int? EmergencyContactRefId { get; set; }
        public string BusinessNumber { get; set; }
        public string Email { get; set; }
        public bool? IsUnknownContact { get; set; }
        public string hotSpots { get; set; }
        public int? fk_Department { get; set; }
        public string thumbnail { get; set; }
        public bool? IsMinor { get; set; }

        /// <summary>
        /// [Ignore] keeps this property, and each one marked the same way below, out of the table's
        /// columns, so these values exist only in memory on the object.
        /// </summary>
        [Ignore]
        public List<EntityPhone> phones { get; set; }

        [Ignore]
        public List<Vehicle> vehicles { get; set; }
        [Ignore]
        public List<EntityUseCaution> UseCaution { get; set; }

        [Ignore]
        public List<Citation> citations { get; set; }

        [Ignore]
        public List<ReportViolation> citationviolations { get; set; }

        [Ignore]
        public EntityAddress address { get; set; }

        [Ignore]
        public MasterEntityAddress MasterAddress { get; set; }

        [Ignore]
        public List<EntityAddress> Addresses { get; set; }

        [Ignore]
        public List<MasterEntityAddress> MasterAddresses { get; set; }

        [Ignore]
        public List<EntityTrespass> Trespasses { get; set; }

        [Ignore]
        public virtual MasterName MasterName { get; set; }
    }
}
