/*
 * Response wrapping a list of Person records and a ResponseStatus; nothing creates either of them
 * by default.
 */
namespace TELRETIA.Dto
{
    using System.Collections.Generic;

    using TELRETIA.Dto.Interface;

    public class PersonListResponse : IHasResponseStatus
    {
        public List<Person> PersonResponse { get; set; }
        public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
