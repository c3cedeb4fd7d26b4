/*
 * Request for the master name service that can carry a MasterName, an Id, nameOrSSN text, age and
 * range values and a MaxRecordLimit; all are nullable except IsDriversLicenseScan, which defaults
 * to false.
 */
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
   public class MasterNameRequest :IServiceDto
   {
      public MasterName MasterName { get; set; }
      public int? GroupId { get; set; }
      public int? Id { get; set; }
      public string nameOrSSN { get; set; }
      public int? Age { get; set; }
      public int? AgeRange { get; set; }
      public int? WeightRange { get; set; }
      public int? HeightRange { get; set; }
      public int? MaxRecordLimit { get; set; } 
      public bool IsDriversLicenseScan { get; set; }

   }
}
