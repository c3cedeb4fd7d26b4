/*
 * Holds an officer's first, middle and last names, keyed by the user id. GroupIds is marked
 * [Ignore], so SQLite does not store it as a column.
 */
using SQLite;
using System.Collections.Generic;

namespace TELRETIA.Portable.DTO
{
    public class Officer
    {
        public int Id { get; set; }//User Id
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        [Ignore]
        public List<int> GroupIds { get; set; }
    }
}
