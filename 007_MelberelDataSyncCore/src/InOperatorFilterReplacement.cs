/*
 * Builds IN clauses over one column from a list of values, splitting them into groups of at most
 * 1000 joined with OR. Pattern wraps the joined values and Separator goes between them, so quoting
 * comes from the pair. The string pair, for example, turns a,b into "a","b".
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace Melberel.DataSync.Core
{
    public class InOperatorFilterReplacement : IFilterReplacement
    {
        public string ColumnName { get; set; }
        public string Pattern { get; set; }
        public string Separator { get; set; }

        public InOperatorFilterReplacement() {}

        public InOperatorFilterReplacement(string columnName, string pattern, string separator) : this()
        {
            ColumnName = columnName;
            Pattern = pattern;
            Separator = separator;
        }

        /// <summary>
        /// Picks quoting by column type: strings become "a","b", Guid and Guid? become
        /// Guid("x"),Guid("y"), and any other type is joined bare with commas.
        /// </summary>
        public InOperatorFilterReplacement(string columnName, Type columnType)
        {
            ColumnName = columnName;

            if (columnType == typeof(string))
            {
                Pattern = @"""{0}""";
                Separator = @""",""";
            }
            else if (columnType == typeof(Guid) || columnType == typeof(Guid?))
            {
                Pattern = @"Guid(""{0}"")";
                Separator = @"""),Guid(""";
            }
            else
            {
                Pattern = "{0}";
                Separator = ",";
            }
        }

        /// <summary>
        /// dependencies must not be null, because Count() on null throws; it is counted again on
        /// every pass of the loop.
        /// </summary>
        public string GenerateFilter(IEnumerable<object> dependencies)
        {
            var filter = new StringBuilder();
            // For example, 2500 values give chunks of 1000, 1000 and 500, so the result is three
            // IN lists joined by OR; no values give an empty string.
            int chunkSize = 1000;

            // Loop by hand to take chunks of 1000
            for (int index = 0; index < dependencies.Count(); index += chunkSize)
            {
                int chunkCount = dependencies.Count() - index;

                if (chunkCount > chunkSize)
                {
                    chunkCount = chunkSize;
                }

                var chunk = index > 0 ? dependencies.Skip(index).Take(chunkCount) : dependencies.Take(chunkCount);

                if (filter.Length > 0)
                {
                    filter.Append(" OR ");
                }

                // ColumnName and Pattern become part of the format string, so any brace in them
                // other than {0} is read as a format item. With column Id and the bare pattern,
                // the values 1, 2, 3 give Id IN (1,2,3).
                filter.AppendFormat(ColumnName + " IN (" + Pattern + ")", string.Join(Separator, chunk));
            }

            return filter.ToString();
        }
    }
}
