/*
 * Holds one person's names, PropertyGUID and optional department as a SQLite-mapped record built
 * on DtoBase.
 */
using System;
using SQLite;

namespace iTrak.Mobile.DTO
{
    public class Contact : DtoBase
    {
        /// <summary>
        /// Maps PersonGuid to the column "id" instead of a column named after the property.
        /// </summary>
        [Column("id")]
        public Guid PersonGuid { get; set; }
        public string PersonId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public Guid PropertyGUID { get; set; }
        public Guid? DepartmentGUID { get; set; }
        public bool IsGlobal { get; set; }
    }
}
