using System;
using SQLite;

namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// A site the user works at.
    /// </summary>
    [Table("iTrakProperty")]
    public class Property
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
