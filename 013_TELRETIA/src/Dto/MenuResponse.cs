/*
 * Carries a list of MobileMenu items; the empty constructor leaves both the list and
 * ResponseStatus null until assigned.
 */
using System.Collections.Generic;
using TELRETIA.Dto.Interface;


namespace TELRETIA.Dto
{
    public class MenuResponse : IHasResponseStatus
    {
        public MenuResponse()
        {
        }
        public List<MobileMenu> menuResponse { get; set; }
        public TELRETIA.Portable.DTO.ResponseStatus ResponseStatus { get; set; }
    }
}
