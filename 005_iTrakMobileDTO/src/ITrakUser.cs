using SQLite;

namespace iTrak.Mobile.DTO
{
    public class ITrakUser
    {
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        /// <summary>
        /// Stored in its own table.
        /// </summary>
        [Ignore]
        public Department Department { get; set; }
    }
}
