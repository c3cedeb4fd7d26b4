/*
 * Holds a vehicle record with plate, VIN, make, model, insurance and permit details, plus a list
 * response that wraps many such records. RecordDate and ExpiryDate are kept as Unix-time text for
 * storage and JSON, and each has a Raw property that converts it when read or assigned, without
 * being stored or serialized. The vehicles and entities lists stay out of SQLite but still
 * serialize.
 */
using TELRETIA.Common.Extensions;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;

namespace TELRETIA.Dto
{
   public class MasterVehicle
   {
      public bool? IsInactive { get; set; }
      public int? Id { get; set; }
      public string RecordDate { get; set; }
      public int? Recorder { get; set; }
      public int? PlateTypeId { get; set; }
      public string Plate { get; set; }
      public string PlateState { get; set; }
      public string Vin { get; set; }
      public int? VehicleYear { get; set; }
      public int? VehicleStyleId { get; set; }
      public int? VehicleMakeId { get; set; }
      public int? VehicleColorId { get; set; }
      public string Model { get; set; }
      public string Note { get; set; }
      public int? EntityId { get; set; }
	   public string InsuranceCompany { get; set; }
	   public string InsurancePolicyNumber { get; set; }
      public string ExpiryDate { get; set; }
      public string PermitNumber { get; set; }
      public string PlateExpiration { get; set; }

      [Ignore]
      public List<Vehicle> vehicles { get; set; }
      [Ignore]
      public List<Entity> entities { get; set; }

      /// <summary>
      /// An unparsable or missing RecordDate reads as DateTime.Now, so this property never returns
      /// null.
      /// </summary>
      [Ignore]
      [JsonIgnore]
      public DateTime RawRecordDate
      {
        get
        {
          long unixTime;
          if (long.TryParse(RecordDate, out unixTime))
          {
            return unixTime.FromUnixTime();
          }
          return DateTime.Now;
        }
        set
        {
          RecordDate = value.ToUnixTime().ToString();
        }
      }

      /// <summary>
      /// Unlike RawRecordDate, this returns null when ExpiryDate is missing or not a number, and
      /// assigning null clears ExpiryDate to null instead of writing a date.
      /// </summary>
      [Ignore]
      [JsonIgnore]
      public DateTime? RawExpiryDate
      {
        get
        {
          long unixTime;
          if (long.TryParse(ExpiryDate, out unixTime))
          {
            return unixTime.FromUnixTime();
          }
          return null;
        }
        set
        {
          if (value.HasValue)
          {
            ExpiryDate = value.Value.ToUnixTime().ToString();
          }
          else
          {
            ExpiryDate = null;
          }
        }
      }
   }

  /// <summary>
  /// The constructor sets up an empty vehicle list and a ResponseStatus with empty Errors, so a
  /// response can be used before any data is added.
  /// </summary>
  public class MasterVehicleListResponse : TELRETIA.Dto.Interface.IHasResponseStatus
{
    public MasterVehicleListResponse()
    {
       MasterVehicleResponse = new List<MasterVehicle>();
       ResponseStatus = new TELRETIA.Portable.DTO.ResponseStatus();
       ResponseStatus.Errors = new List<TELRETIA.Portable.DTO.ResponseError>();
    }
    public List<MasterVehicle> MasterVehicleResponse { get; set; }
    public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
}
}
