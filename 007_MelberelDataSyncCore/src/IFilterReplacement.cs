/*
 * Turns dependency values into filter text, which PullOperation inserts into its FilterExpression.
 */
using System.Collections.Generic;

namespace Melberel.DataSync.Core
{
    public interface IFilterReplacement
    {
        string GenerateFilter(IEnumerable<object> dependencies);
    }
}
