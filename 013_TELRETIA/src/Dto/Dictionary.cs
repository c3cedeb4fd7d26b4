/*
 * Holds named lookup lists. Dictionary owns its rows in memory, and DictionaryRow is one entry
 * keyed by Id. DictionaryRowSQLite flattens a row together with its dictionary Name for local
 * storage.
 */
using SQLite;
using System.Collections.Generic;

namespace TELRETIA.Dto
{
    public class Dictionary
    {
		public string Uri { get; set; }

		public Dictionary() 
		{
			Rows = new List<DictionaryRow>();
		} 
		public string Name { get; set; }        
        public List<DictionaryRow> Rows { get; set; }
    }

    public class DictionaryRow
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Value { get; set; }
        public string Abbreviation { get; set; }

        public bool IsInactive { get; set; }
    }

    public class DictionaryRowSQLite
    {
        [PrimaryKey]
        public string SurrogateKey { get { return this.Name + "_" + this.Id.ToString(); } set { } }
        public string Name { get; set; }
        public int Id { get; set; }
        public string Value { get; set; } 
        public string Abbreviation { get; set; }
        public bool IsInactive { get; set; }
    }
}
