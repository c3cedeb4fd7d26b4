/*
 * Response listing Module records; the constructor creates ResponseStatus with an empty Errors
 * list, but ModuleResponse stays null until a list is assigned.
 */
namespace TELRETIA.Dto
{
    using System.Collections.Generic;

    using TELRETIA.Dto.Interface;

    public class ModuleListResponse : IHasResponseStatus
    {
        public ModuleListResponse()
        {
            ResponseStatus = new TELRETIA.Portable.DTO.ResponseStatus();
            ResponseStatus.Errors = new List<TELRETIA.Portable.DTO.ResponseError>();
        }
        public List<Module> ModuleResponse { get; set; }
        public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
