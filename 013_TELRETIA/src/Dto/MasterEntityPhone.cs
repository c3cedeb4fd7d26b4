/*
 * Phone record for a master name: number and extension as text, type as PhoneTypeId; every field
 * is nullable, so unset values stay null.
 */
namespace TELRETIA.Dto
{
   public class MasterEntityPhone
   {
	   public bool? IsInactive { get; set; }
	   public string RecordDate { get; set; }
	   public int? Recorder { get; set; }
	   public int? ID { get; set; }
	   public int? MasterNameId { get; set; }
	   public int? PhoneTypeId { get; set; }
	   public string PhoneNumber { get; set; }
	   public string Extension { get; set; }
	   public int? EntityPhoneId { get; set; }
   }
}
