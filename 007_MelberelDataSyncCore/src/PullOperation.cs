/*
 * Describes one pull: the record type, a filter with optional sort and paging, and optionally a
 * type and property whose values, taken from an earlier pull result, feed the filter.
 * GetDependency extracts those values from a result's live object. CreateSyncQueryOptions then
 * splices the generated IN clause into FilterExpression at {0}.
 */
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;

namespace Melberel.DataSync.Core
{
    public class PullOperation
    {
        public Type DataType { get; set; }
        public string FilterExpression { get; set; }

        public Type DependOn { get; set; }
        public string DependOnProperty { get; set; }

        [JsonConverter(typeof(ExistingDependenciesConverter))]
        public IEnumerable<object> ExistingDependencies { get; set; }
    
        [JsonConverter(typeof(FilterReplacementConverter))]
        public IFilterReplacement FilterReplacement { get; set; }

        public int? PageSize { get; set; }
        public int? Page { get; set; }
        public string SortExpression { get; set; }

        public IEnumerable<object> GetDependency(BatchOperationResult batchOperationResult)
        {
            // DependOn and DependOnProperty must name an existing public property. A result Object
            // that is not enumerable yields no dependencies.
            var propertyAccessor = DependOn.GetProperty(DependOnProperty);

            return batchOperationResult.Object is IEnumerable objects
                ? objects.Cast<object>().Select(x => propertyAccessor.GetValue(x))
                : new object[] { };
        }

        public SyncQueryOptions CreateSyncQueryOptions(IEnumerable<object> dependencies = null)
        {
            return new SyncQueryOptions
            {
                FilterExpression = FilterReplacement != null
                    ? string.Format(FilterExpression, FilterReplacement.GenerateFilter(dependencies))
                    : FilterExpression,
                PageSize = PageSize,
                SortExpression = SortExpression,
                Page = Page
            };
        }
    }
}
