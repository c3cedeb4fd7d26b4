/*
 * Vehicle service request with a MasterVehicle, Id and MaxRecordLimit; Page is a plain int, so it
 * is 0 unless set.
 */
namespace TELRETIA.Dto
{
    using TELRETIA.Dto.Interface;
    public class MasterVehicleRequest : IServiceDto
    {

        public int? GroupId { get; set; }
        public MasterVehicle MasterVehicle { get; set; }
        public int? Id { get; set; }
        public int? MaxRecordLimit { get; set; }
        public int Page { get; set; }
    }
}
