/*
 * Plain address record tied to a master name through MasterNameId, with the street parts, city,
 * state, zip and country as text and the street type, direction and address type as nullable ids;
 * ID, MasterNameId and Recorder are 0 when unset.
 */
namespace TELRETIA.Dto
{
   public class MasterEntityAddress
   {
      public bool IsInactive { get; set; }
      public int ID { get; set; }
      public int MasterNameId { get; set; }
      public int Recorder { get; set; }
      public string RecordDate { get; set; }
      public string StreetNumber { get; set; }
      public string StreetName { get; set; }
      public int? StreetTypeId { get; set; }
      public int? DirectionId { get; set; }
      public string Apartment { get; set; }
      public string City { get; set; }
      public string State { get; set; }
      public string Zip { get; set; }
      public string Country { get; set; }
      public int? AddressTypeId { get; set; }
      public int? EntityAddressId { get; set; }
   }
}
