/*
 * Maps four ServiceStackErrorCodes to user-facing messages in one static dictionary that every
 * caller shares. Indexing it with a code that has no entry throws KeyNotFoundException.
 */
using TELRETIA.Common.Enums;
using System.Collections.Generic;

namespace TELRETIA.Common.Utilities
{
    public static class ServiceStackErrors
    {
        #region Properties
        public static Dictionary<ServiceStackErrorCodes, string> ServiceStackErrorMessages { get; } =
            new Dictionary<ServiceStackErrorCodes, string>()
            {
                { ServiceStackErrorCodes.GeneralRetrievalError, "There was an error retrieving data from the server"},
                { ServiceStackErrorCodes.GeneralSavingError, "There was an error saving data on the server"},
                { ServiceStackErrorCodes.DatabaseSavingError, "There was an error saving data to the database on the server"},
                { ServiceStackErrorCodes.LicenseIsInvalid, "Admin has removed license.  Your session has ended."},
            };

        #endregion
    }
}
