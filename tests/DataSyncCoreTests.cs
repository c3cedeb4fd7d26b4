/*
 * Checks that InOperatorFilterReplacement turns dependency values into an IN clause. It also
 * checks that PullOperation.CreateSyncQueryOptions puts that clause in place of {0} in its
 * FilterExpression, and that the replacement still works after a Json.NET round trip of the pull.
 */
using System;
using System.Linq;
using Melberel.DataSync.Core;
using Newtonsoft.Json;
using Xunit;

namespace TalroNor.Mobile.Tests
{
    // 007: how a pull's filter replacement becomes the filter text the client sends.
    public class DataSyncCoreTests
    {
        [Fact]
        public void PullFilterListsGuidDependenciesInAnInOperator()
        {
            var a = Guid.NewGuid();
            var b = Guid.NewGuid();
            var pull = new PullOperation
            {
                FilterExpression = "IsInactive == false AND ({0})",
                FilterReplacement = new InOperatorFilterReplacement("ReportId", typeof(Guid)),
            };

            // The two Guids fill the {0} slot, each written as Guid("...") and joined by commas
            // with no spaces.
            var options = pull.CreateSyncQueryOptions(new object[] { a, b });

            Assert.Equal($"IsInactive == false AND (ReportId IN (Guid(\"{a}\"),Guid(\"{b}\")))", options.FilterExpression);
        }

        [Fact]
        public void InOperatorSplitsMoreThanAThousandValuesIntoOredChunks()
        {
            // 1001 values are more than one chunk holds, so values 1 to 1000 go in the first IN
            // list and 1001 goes alone in a second, joined by OR.
            var filter = new InOperatorFilterReplacement("Id", typeof(int)).GenerateFilter(Enumerable.Range(1, 1001).Cast<object>());

            Assert.StartsWith("Id IN (1,2,", filter);
            Assert.EndsWith(",1000) OR Id IN (1001)", filter);
        }

        [Fact]
        public void StringValuesAreQuotedAndAPullWithoutReplacementKeepsItsFilter()
        {
            Assert.Equal("Code IN (\"x\",\"y\")", new InOperatorFilterReplacement("Code", typeof(string)).GenerateFilter(new object[] { "x", "y" }));
            // With no FilterReplacement and no values, the expression comes back unchanged.
            Assert.Equal("A == 1", new PullOperation { FilterExpression = "A == 1" }.CreateSyncQueryOptions().FilterExpression);
        }

        [Fact]
        public void ReplacementSurvivesTheJsonRoundTripOfAPull()
        {
            var json = JsonConvert.SerializeObject(new PullOperation { FilterExpression = "{0}", FilterReplacement = new InOperatorFilterReplacement("Id", typeof(int)) });

            // The pull is rebuilt from JSON, so the replacement's column and value type must come
            // back with it for the integers to be written unquoted.
            var pull = JsonConvert.DeserializeObject<PullOperation>(json);

            Assert.Equal("Id IN (4,5)", pull.CreateSyncQueryOptions(new object[] { 4, 5 }).FilterExpression);
        }
    }
}
