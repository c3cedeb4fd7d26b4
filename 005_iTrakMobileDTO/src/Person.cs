using System;

namespace iTrak.Mobile.DTO
{
    /// <summary>
    /// A person found by name on the server.
    /// </summary>
    public class Person : IPerson
    {
        public Guid PersonGuid { get; set; }
        public PersonType PersonType { get; set; }
        public string PersonId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public Guid PropertyGUID { get; set; }
    }
}
