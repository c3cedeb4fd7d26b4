namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Represents a table returned from an ADO request
    /// </summary>
    public class AdoTable
    {
        /// <summary>
        /// Gets or sets a JSON representation of the table
        /// </summary>
        public string JsonTable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the JSON is the schema
        /// or the first DBNull row, or data in case of false
        /// </summary>
        public bool IsSchemaRow { get; set; }
    }
}
