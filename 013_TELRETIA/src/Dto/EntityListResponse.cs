/*
 * EntityListResponse wraps a list of Entity records together with a response status whose error
 * list is ready to be filled.
 */
using System.Collections.Generic;

namespace TELRETIA.Dto
{
    public class EntityListResponse : Interface.IHasResponseStatus
    {
        /// <summary>
        /// Errors starts as an empty list so errors can be added without a null check.
        /// EntityResponse is not set here and stays null until assigned.
        /// </summary>
        public EntityListResponse()
        {
            ResponseStatus = new Portable.DTO.ResponseStatus();
            ResponseStatus.Errors = new System.Collections.Generic.List<Portable.DTO.ResponseError>();
        }

        public List<Entity> EntityResponse { get; set; }
        public Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
