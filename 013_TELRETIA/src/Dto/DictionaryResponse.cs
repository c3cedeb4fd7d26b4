/*
 * Returns dictionaries with a status; there is no constructor, so both stay null until set.
 */
using System.Collections.Generic;
using TELRETIA.Portable.DTO;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Dto
{
    public class DictionaryResponse : IHasResponseStatus
    {
        public List<Dictionary> dictionaryResponse { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
