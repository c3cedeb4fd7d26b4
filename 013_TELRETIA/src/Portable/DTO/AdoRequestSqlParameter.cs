namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Represents a SqlParameter that can be sent from a device to the server with the request
    /// </summary>
    public class AdoRequestSqlParameter
    {
        /// <summary>
        /// Gets or sets the name of the sql parameter
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// Gets or sets the Sql type of the sql parameter
        /// </summary>
        public int SqlDBType { get; set; }

        /// <summary>
        /// Gets or sets the maximum size, in bytes, of the data within the column
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets the value of the sql parameter
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets the Type of the sql parameter
        /// </summary>
        public int DBType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the parameter is input-only,
        /// output-only, bidirectional, or a stored procedure return value parameter
        /// </summary>
        public int Direction { get; set; }
    }
}
