/*
 * FieldDefFieldsRequest carries optional filters for field lookups: id, page id, control ids and
 * group ids.
 */
using System.Collections.Generic;

namespace TELRETIA.Dto
{
    public class FieldDefFieldsRequest
    {
        public int? Id { get; set; }
        public int? FieldDefPageId { get; set; }
        public List<string> FieldControlIdList { get; set; }
        public List<int> GroupIdList { get; set; }
    }
}
