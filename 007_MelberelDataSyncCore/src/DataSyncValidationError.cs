/*
 * Validation error that lists one entry per checked record, each entry mapping property names to
 * their error messages.
 */
using System.Collections.Generic;

namespace Melberel.DataSync.Core
{
    public class DataSyncValidationErrorEntry
    {
        public object Entry { get; set; }
        public bool IsValid { get; set; }
        public Dictionary<string, List<string>> Errors { get; set; }

        public DataSyncValidationErrorEntry()
        {
            Errors = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Creates the property's list on first use, then appends to it, so calls add up:
        /// AddError("Name", "a") followed by AddError("Name", "b") gives Name → [a, b].
        /// </summary>
        public void AddError(string property, params string[] errors)
        {
            if (!Errors.ContainsKey(property))
            {
                Errors.Add(property, new List<string>());
            }

            Errors[property].AddRange(errors);
        }
    }

    public class DataSyncValidationError : DataSyncError  
    {
        public List<DataSyncValidationErrorEntry> Entries { get; set; }

        public DataSyncValidationError()
        {
            Entries = new List<DataSyncValidationErrorEntry>();
        }
    }
}
