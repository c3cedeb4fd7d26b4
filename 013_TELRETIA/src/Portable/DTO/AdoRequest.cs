using System.Collections.Generic;

namespace TELRETIA.Portable.DTO
{
    /// <summary>
    /// Represents an ADO request to be executed on db
    /// </summary>
    public class AdoRequest
    {
        /// <summary>
        /// Gets or sets the SQL string to be executed
        /// </summary>
        public string Sql { get; set; }

        /// <summary>
        /// Specify whether the command is a stored procedure or not
        /// </summary>
        public bool IsStoredProcedure { get; set; }

        /// <summary>
        /// Gets or sets the collections of parameters for the command
        /// </summary>
        public List<AdoRequestSqlParameter> SqlParameters { get; set; }
    }
}
