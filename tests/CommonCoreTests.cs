/*
 * The tests exercise three services of the common library through their public calls. The first
 * registers a singleton and a transient mapping in the static DI container, then resolves them
 * directly and by constructor injection. The query tests flatten an object graph with
 * QueryStringHelper and parse the result back with HttpUtility to check keys, order and
 * formatting. The HttpService tests send through Handler, so every reply is built in memory and no
 * network is used. The culture test changes CurrentCulture and restores it in finally, so tests
 * that run afterwards keep the culture they started with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Services.DataManagement;
using Common.Mobile.Core.Utilities;
using Xunit;

namespace TalroNor.Mobile.Tests
{
    // 003: the container behind DI, the query text of GET requests, and HttpService's replies.
    public class CommonCoreTests
    {
        public interface ISingletonService { }
        public interface ITransientService { }
        public interface INotRegistered { }
        public class SingletonService : ISingletonService { }
        public class TransientService : ITransientService { }

        /// <summary>
        /// Target for constructor injection. Resolving it shows that the container fills every
        /// constructor parameter from its registrations, including a Lazy&lt;T&gt; wrapping a
        /// registered singleton.
        /// </summary>
        public class Consumer
        {
            public Consumer(ISingletonService singleton, ITransientService transient, Lazy<ISingletonService> lazy)
            {
                Singleton = singleton;
                Transient = transient;
                Lazy = lazy;
            }

            public ISingletonService Singleton { get; }
            public ITransientService Transient { get; }
            public Lazy<ISingletonService> Lazy { get; }
        }

        [Fact]
        public void DiGivesOneInstanceForASingletonAndNewOnesForATransientAndInjectsThem()
        {
            DI.MapClassToInterfaceSingleton<SingletonService, ISingletonService>();
            DI.MapClassToInterface<TransientService, ITransientService>();

            // Assert.Same compares references, so two Get calls for the singleton must return the
            // identical object. Assert.NotSame requires the transient mapping to build a new
            // object on each Get.
            Assert.Same(DI.Get<ISingletonService>(), DI.Get<ISingletonService>());
            Assert.NotSame(DI.Get<ITransientService>(), DI.Get<ITransientService>());

            // Consumer itself is never mapped, so this resolution succeeds only if the container
            // can build a concrete class from its constructor.
            var consumer = DI.Get<Consumer>();
            Assert.Same(DI.Get<ISingletonService>(), consumer.Singleton);
            // The Lazy is checked only through its Value, which must be the one registered
            // singleton and not a second instance made later.
            Assert.Same(consumer.Singleton, consumer.Lazy.Value);
            // A second Consumer receives its own transient, so the new-instance rule also holds
            // for injected parameters.
            Assert.NotSame(consumer.Transient, DI.Get<Consumer>().Transient);

            // An interface with no mapping makes TryGet return false and leave the out value null
            // instead of throwing.
            Assert.False(DI.TryGet(out INotRegistered missing));
            Assert.Null(missing);
        }

        public class Filter
        {
            public string Name { get; set; }
            public string Blank { get; set; }
        }

        public class Item
        {
            public int Code { get; set; }
        }

        public class Request
        {
            public Filter Filter { get; set; }
            public Filter NoFilter { get; set; }
            public int[] Ids { get; set; }
            public Item[] Items { get; set; }
            public int[] None { get; set; }
            public DateTime Day { get; set; }
            public DateTime At { get; set; }
        }

        [Fact]
        public void QueryStringHasDottedLeafPathsRepeatedArrayKeysNoBlanksAndDates()
        {
            // Each value targets one rule: Blank holds only a space, NoFilter stays null, None is
            // an empty array, Day has no time of day and At is UTC with a time.
            var query = QueryStringHelper.ToQueryString(new Request
            {
                Filter = new Filter { Name = "a b", Blank = " " },
                Ids = new[] { 1, 2 },
                Items = new[] { new Item { Code = 7 } },
                None = new int[0],
                Day = new DateTime(2024, 3, 5),
                At = new DateTime(2024, 3, 5, 10, 15, 42, DateTimeKind.Utc),
            });

            var parsed = HttpUtility.ParseQueryString(query);
            // AllKeys keeps the order in which keys first appear, so this checks both the set and
            // the order. Nested properties become dotted paths and elements of complex arrays get
            // an index. Whitespace-only values, nulls and empty arrays produce no key. Ids appears
            // once because ParseQueryString groups a repeated key.
            Assert.Equal(new[] { "Filter.Name", "Ids", "Items[0].Code", "Day", "At" }, parsed.AllKeys);
            // ParseQueryString decodes values, so getting "a b" back means the space was encoded
            // in the query text and then restored.
            Assert.Equal("a b", parsed["Filter.Name"]);
            Assert.Equal(new[] { "1", "2" }, parsed.GetValues("Ids"));
            Assert.Equal("7", parsed["Items[0].Code"]);
            // A date with midnight time is written as date only. A UTC value with a time is
            // written in ISO 8601 with a trailing Z.
            Assert.Equal("2024-03-05", parsed["Day"]);
            Assert.Equal("2024-03-05T10:15:42Z", parsed["At"]);
        }

        [Fact]
        public void QueryStringWritesNumbersWithAPointWhateverTheDeviceCulture()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so formatting with the current culture
            // would give "52,5".
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // The whole string is compared, so one property yields exactly one pair, with no
                // leading "?" and no trailing separator.
                Assert.Equal("Latitude=52.5", QueryStringHelper.ToQueryString(new { Latitude = 52.5 }));
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Answers each request synchronously from the delegate. The delegate can also read the
        /// request, which lets a test capture its headers.
        /// </summary>
        class Handler : HttpMessageHandler
        {
            readonly Func<HttpRequestMessage, HttpResponseMessage> _reply;

            public Handler(Func<HttpRequestMessage, HttpResponseMessage> reply) => _reply = reply;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
                => Task.FromResult(_reply(request));
        }

        [Fact]
        public async Task HttpServiceTurnsANon2xxReplyIntoItsExceptionWithStatusAndBody()
        {
            // The reply is a 409 Conflict carrying a plain-text body.
            var service = new HttpService(new Handler(r => new HttpResponseMessage(HttpStatusCode.Conflict) { Content = new StringContent("taken") }));

            // The failing reply surfaces as HttpServiceException, with the body text as Message
            // and the status code as StatusCode.
            var async = await Assert.ThrowsAsync<HttpServiceException>(() => service.PostAsync<object>("http://localhost/api/x", new { A = 1 }));
            Assert.Equal(HttpStatusCode.Conflict, async.StatusCode);
            Assert.Equal("taken", async.Message);

            // The synchronous Get reports the same exception type and status as the async path.
            var sync = Assert.Throws<HttpServiceException>(() => service.Get<object>("http://localhost/api/x"));
            Assert.Equal(HttpStatusCode.Conflict, sync.StatusCode);
        }

        [Fact]
        public async Task HttpServiceAsksForGzipAndUnpacksAGzipReply()
        {
            var gzipped = new MemoryStream();
            // leaveOpen keeps gzipped readable after the GZipStream is disposed. Disposing writes
            // the end of the compressed data, so ToArray later gets a complete archive.
            using (var zip = new GZipStream(gzipped, CompressionMode.Compress, true))
            {
                zip.Write(Encoding.UTF8.GetBytes("{\"Name\":\"unit 4\"}"));
            }

            string acceptEncoding = null;
            var service = new HttpService(new Handler(r =>
            {
                // Captured inside the handler so the request header can be checked after the call
                // returns.
                acceptEncoding = r.Headers.AcceptEncoding.ToString();
                var content = new ByteArrayContent(gzipped.ToArray());
                // The Content-Encoding header marks the body as gzip. The reply can only
                // deserialize as JSON if the service unpacks it first.
                content.Headers.ContentEncoding.Add("gzip");
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = content };
            }));

            var reply = await service.GetAsync<Dictionary<string, string>>("http://localhost/api/y");

            // The header's text being exactly "gzip" means gzip was the only encoding requested.
            Assert.Equal("gzip", acceptEncoding);
            Assert.Equal("unit 4", reply["Name"]);
        }

        [Fact]
        public async Task HttpServiceUnpacksAGzipReplyAskedForAsAStream()
        {
            var gzipped = new MemoryStream();
            using (var zip = new GZipStream(gzipped, CompressionMode.Compress, true))
            {
                zip.Write(Encoding.UTF8.GetBytes("photo bytes"));
            }

            var service = new HttpService(new Handler(r =>
            {
                var content = new ByteArrayContent(gzipped.ToArray());
                content.Headers.ContentEncoding.Add("gzip");
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = content };
            }));

            // When asked for a Stream, the service hands back the decompressed bytes, not the raw
            // archive.
            using (var reader = new StreamReader(await service.GetAsync<Stream>("http://localhost/api/file")))
            {
                Assert.Equal("photo bytes", reader.ReadToEnd());
            }
        }
    }
}
