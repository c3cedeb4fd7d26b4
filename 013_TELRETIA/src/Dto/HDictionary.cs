/*
 * HDictionary is a named dictionary with its rows. Rows is not initialised and stays null unless
 * set.
 */
using System.Collections.Generic;

namespace TELRETIA.Dto
{
    public class HDictionary
    {
        public string Name { get; set; }
        public List<HDictionaryRow> Rows { get; set; }
    }
}
