// Stand-in for the DataSync server side of the TalroNor and iTrak web APIs: one generic store
// for every synchronizable table of 013 (TalroNor, routes /api/sync/{Table}Sync/...) and 005
// (iTrak, routes /api/v1/sync/{Table}Sync/...), with 007's server classes doing the batch work.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Melberel.DataSync.Core;
using Melberel.DataSync.Core.Server;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using SQLite;

namespace Stubs.Server
{
    public class SyncStore
    {
        /// <summary>
        /// The rows and files of every table live only in these dictionaries for the life of this
        /// instance, whereas a database keeps them after the server stops.
        /// </summary>
        private readonly Dictionary<Type, List<ISynchronizable>> _rows = new();
        private readonly Dictionary<Guid, byte[]> _blobs = new();
        private readonly Dictionary<string, Dictionary<string, Type>> _tables = new();
        private readonly object _sync = new();
        private long _version;

        /// <summary>Raised after a row is created or updated by a push.</summary>
        public event Action<ISynchronizable> RowWritten;

        /// <summary>Raised as a request's pushed row is received, before it is written, with the session that sent it.</summary>
        public event Action<ISynchronizable, Session> Receiving;

        public SyncStore()
        {
            _tables["TalroNor"] = TablesOf(typeof(TELRETIA.Portable.DTO.DtoBase).Assembly);
            _tables["iTrak"] = TablesOf(typeof(iTrak.Mobile.DTO.DtoBase).Assembly);
        }

        private static Dictionary<string, Type> TablesOf(Assembly assembly) => assembly.GetTypes()
            .Where(t => !t.IsAbstract && typeof(ISynchronizable).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null && IdProperty(t) != null)
            .ToDictionary(t => t.GetCustomAttribute<TableAttribute>()?.Name ?? t.Name, StringComparer.OrdinalIgnoreCase);

        public static PropertyInfo IdProperty(Type type) => type.GetProperties()
            .FirstOrDefault(p => p.GetCustomAttribute<ColumnAttribute>()?.Name == "id");

        public Type Table(string family, string name) => _tables[family].TryGetValue(name, out var type) ? type : null;

        public List<T> Rows<T>() where T : ISynchronizable
        {
            lock (_sync)
                return Copy(Rows(typeof(T)), typeof(T), true).Cast<T>().ToList();
        }

        private List<ISynchronizable> Rows(Type type)
        {
            if (!_rows.TryGetValue(type, out var list))
                _rows[type] = list = new List<ISynchronizable>();
            return list;
        }

        /// <summary>Adds a row as the server's own (the seed's and tests' starting data).</summary>
        public ISynchronizable Seed(ISynchronizable row) => Write(row, null);

        /// <summary>Rows matching the options, copied; binary rows carry their data unless lazy.</summary>
        public List<object> Query(Type type, SyncQueryOptions options, bool withData)
        {
            var filter = FilterExpression.Parse(options?.FilterExpression, type);
            lock (_sync)
            {
                IEnumerable<ISynchronizable> rows = Rows(type).Where(filter.Matches);
                foreach (var part in (options?.SortExpression ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries).Reverse())
                {
                    var words = part.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    var column = FilterExpression.ResolveColumn(type, words[0]) ?? throw new FormatException($"No column '{words[0]}'");
                    rows = words.Length > 1 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase)
                        ? rows.OrderByDescending(r => column.GetValue(r)) : rows.OrderBy(r => column.GetValue(r));
                }
                if (options?.PageSize > 0)
                    rows = rows.Skip(Math.Max((options.Page ?? 1) - 1, 0) * options.PageSize.Value).Take(options.PageSize.Value);
                return Copy(rows.ToList(), type, withData);
            }
        }

        private List<object> Copy(List<ISynchronizable> rows, Type type, bool withData) => rows.Select(row =>
        {
            var copy = (ISynchronizable)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(row), type);
            if (withData && copy is IBinarySynchronizable binary && _blobs.TryGetValue(binary.GetBinaryId(ServerVersion), out var blob))
                binary.Data = Convert.ToBase64String(blob);
            return (object)copy;
        }).ToList();

        public const string ServerVersion = "2.0.0";

        public ISynchronizable FindByReference(Type type, Guid referenceId)
        {
            lock (_sync)
                return Rows(type).FirstOrDefault(r => r.ReferenceId == referenceId);
        }

        public byte[] Blob(Guid binaryId)
        {
            lock (_sync)
                return _blobs.TryGetValue(binaryId, out var blob) ? blob : null;
        }

        /// <summary>Stores a new row or replaces the one with the same key; a new int id is numbered here.</summary>
        private ISynchronizable Write(ISynchronizable row, ISynchronizable replaces)
        {
            var type = row.GetType();
            var idProperty = IdProperty(type);
            lock (_sync)
            {
                var rows = Rows(type);
                if (replaces != null)
                {
                    idProperty.SetValue(row, idProperty.GetValue(replaces));
                    row.ReferenceId = replaces.ReferenceId;
                    rows.Remove(replaces);
                }
                else if (idProperty.PropertyType == typeof(Guid))
                {
                    if ((Guid)idProperty.GetValue(row) == Guid.Empty)
                        idProperty.SetValue(row, Guid.NewGuid());
                }
                else if (idProperty.CanWrite)
                {
                    var next = rows.Select(r => Convert.ToInt64(idProperty.GetValue(r))).DefaultIfEmpty(0).Max() + 1;
                    idProperty.SetValue(row, Convert.ChangeType(next, idProperty.PropertyType));
                }

                if (row is IBinarySynchronizable binary && binary.Data != null)
                {
                    _blobs[binary.GetBinaryId(ServerVersion)] = Convert.FromBase64String(binary.Data);
                    binary.Data = null;
                }
                row.Version = BitConverter.GetBytes(Interlocked.Increment(ref _version)).Reverse().ToArray();
                row.UpdatedAt = DateTime.UtcNow;
                rows.Add(row);
            }
            RowWritten?.Invoke(row);
            return row;
        }

        /// <summary>Create or update as a push asks it; the same rules for batch and single requests.</summary>
        public (object data, HttpStatusCode status) Push(DataSyncOperation operation, ISynchronizable dto, object key)
        {
            var type = dto.GetType();
            lock (_sync)
            {
                if (operation == DataSyncOperation.Create)
                {
                    return FindByReference(type, dto.ReferenceId) != null
                        ? (new DataSyncReferenceError { Message = $"Violation of PRIMARY KEY on {type.Name}: {dto.ReferenceId} exists." }, HttpStatusCode.PreconditionFailed)
                        : (Write(dto, null), HttpStatusCode.Created);
                }

                var idProperty = IdProperty(type);
                var stored = Rows(type).FirstOrDefault(r => Equals(idProperty.GetValue(r), key)) ?? FindByReference(type, dto.ReferenceId);
                if (stored == null)
                    return (new DataSyncError { Message = $"{type.Name} {key} not found." }, HttpStatusCode.NotFound);
                if (dto.Version != null && stored.Version != null && !dto.Version.SequenceEqual(stored.Version))
                {
                    var error = new DataSyncConcurrencyError { Message = $"{type.Name} {key} was changed by someone else." };
                    error.Entries.Add(Copy(new List<ISynchronizable> { stored }, type, false)[0]);
                    return (error, HttpStatusCode.Conflict);
                }
                if (dto is IBinarySynchronizable binary && binary.Data == null && _blobs.ContainsKey(binary.GetBinaryId(ServerVersion)))
                    binary.Data = Convert.ToBase64String(_blobs[binary.GetBinaryId(ServerVersion)]);
                return (Write(dto, stored), HttpStatusCode.OK);
            }
        }

        /// <summary>A file sent apart from its row (background upload): kept under its binary id, the row created or updated.</summary>
        public ISynchronizable StoreBinary(Type type, Guid binaryId, byte[] blob, string dtoJson)
        {
            var dto = (ISynchronizable)JsonConvert.DeserializeObject(dtoJson, type);
            lock (_sync)
            {
                _blobs[binaryId] = blob;
                var stored = FindByReference(type, dto.ReferenceId);
                if (stored != null)
                    dto.Version = stored.Version;
                return stored == null ? Write(dto, null) : Write(dto, stored);
            }
        }

        private (object data, HttpStatusCode status) Receive(DataSyncOperation operation, ISynchronizable dto, object key, Session session)
        {
            Receiving?.Invoke(dto, session);
            return Push(operation, dto, key);
        }

        private class TableExecutor<TDto, TKey> : BatchOperationExecutorBase<TDto, TKey> where TDto : class, ISynchronizable, new() where TKey : struct
        {
            private readonly SyncStore _store;
            private readonly Session _session;
            public TableExecutor(SyncStore store, Session session) => (_store, _session) = (store, session);

            protected override Task<(object data, HttpStatusCode status)> ExecuteAsync(BatchOperationEnvelope envelope, TDto dto, TKey key) =>
                Task.FromResult(_store.Receive(envelope.Operation, dto, key, _session));

            protected override Task<(object data, HttpStatusCode status)> ExecuteAsync(PullOperation operation, IEnumerable<object> dependencies) =>
                Task.FromResult<(object, HttpStatusCode)>((_store.Query(typeof(TDto), operation.CreateSyncQueryOptions(dependencies), true), HttpStatusCode.OK));

            protected override Task<TDto> GetOneAsync(Guid referenceId) => Task.FromResult((TDto)_store.FindByReference(typeof(TDto), referenceId));
        }

        private IBatchOperationExecutor Executor(Type type, Session session = null) => (IBatchOperationExecutor)Activator.CreateInstance(
            typeof(TableExecutor<,>).MakeGenericType(type, IdProperty(type).PropertyType), this, session);

        /// <summary>Batch push: envelopes in order; a dependent gets its principal's server row, and is skipped when that failed.</summary>
        public async Task<List<BatchOperationResult>> PushBatchAsync(List<BatchOperationEnvelope> envelopes, Session session = null)
        {
            var results = new List<BatchOperationResult>();
            var dependencies = new Dictionary<int, Dictionary<Type, ISynchronizable>>();
            var skipped = new HashSet<int>();
            foreach (var envelope in envelopes)
            {
                if (skipped.Contains(envelope.TransactionLogId))
                {
                    skipped.UnionWith(envelope.Dependents);
                    results.Add(BatchOperationResult.Skip(envelope));
                    continue;
                }
                var result = await Executor(envelope.DataType, session).ExecutePushAsync(envelope,
                    dependencies.TryGetValue(envelope.TransactionLogId, out var mine) ? mine : new Dictionary<Type, ISynchronizable>());
                results.Add(result);
                foreach (var dependent in envelope.Dependents)
                {
                    if (!result.Succeded)
                        skipped.Add(dependent);
                    else
                    {
                        if (!dependencies.ContainsKey(dependent))
                            dependencies[dependent] = new Dictionary<Type, ISynchronizable>();
                        dependencies[dependent][envelope.DataType] = (ISynchronizable)result.Object;
                    }
                }
            }
            return results;
        }

        /// <summary>Batch pull: an operation that depends on another gets that one's keys (and the client's) as its IN list.</summary>
        public async Task<Dictionary<Type, BatchOperationResult>> PullBatchAsync(List<PullOperation> operations)
        {
            var results = new Dictionary<Type, BatchOperationResult>();
            foreach (var operation in operations)
            {
                var dependencies = new List<object>(operation.ExistingDependencies ?? Enumerable.Empty<object>());
                if (operation.DependOn != null && results.TryGetValue(operation.DependOn, out var principal))
                    dependencies.AddRange(operation.GetDependency(principal));
                results[operation.DataType] = operation.FilterReplacement != null && dependencies.Count == 0
                    ? BatchOperationResult.Create(operation, HttpStatusCode.OK, new List<object>())
                    : await Executor(operation.DataType).ExecutePullAsync(operation, dependencies.Distinct());
            }
            return results;
        }

        public void Map(WebApplication app)
        {
            foreach (var (prefix, family) in new[] { ("/api/sync", "TalroNor"), ("/api/v1/sync", "iTrak") })
            {
                var route = prefix + "/{table}Sync";
                app.MapGet(route + "/library/version", () => Results.Text(ServerVersion));
                app.MapGet(route + "/library/features", () => Http.Json(new[] { Features.SupportsBatchRequests, Features.SupportsCompression, Features.BatchPull }));
                app.MapPost(route + "/Pull", async (HttpContext context, string table) => await Handle(context, family, table, async type =>
                    Http.Json(Query(type, await ReadAsync<SyncQueryOptions>(context), context.Request.Query["lazyLoad"] != "1"))));
                app.MapGet(route, (HttpContext context, string table) => Handle(context, family, table, type => Task.FromResult(Http.Json(Query(type, new SyncQueryOptions
                {
                    FilterExpression = context.Request.Query["FilterExpression"],
                    SortExpression = context.Request.Query["SortExpression"],
                    PageSize = int.TryParse(context.Request.Query["PageSize"], out var size) ? size : null,
                    Page = int.TryParse(context.Request.Query["Page"], out var page) ? page : null,
                }, true)))));
                app.MapPost(route + "/library/pull/batch", async Task<IResult> (HttpContext context) =>
                    Http.Json(await PullBatchAsync(await ReadAsync<List<PullOperation>>(context))));
                app.MapPost(route + "/library/batch", async Task<IResult> (HttpContext context) =>
                    Http.Json(await PushBatchAsync(await ReadAsync<List<BatchOperationEnvelope>>(context), context.Session())));
                app.MapPost(route, (HttpContext context, string table) => Handle(context, family, table, async type =>
                {
                    var dto = (ISynchronizable)JsonConvert.DeserializeObject(await ReadTextAsync(context), type);
                    var (data, status) = Receive(DataSyncOperation.Create, dto, IdProperty(type).GetValue(dto), context.Session());
                    return status == HttpStatusCode.PreconditionFailed
                        ? Http.Json(Copy(new List<ISynchronizable> { FindByReference(type, dto.ReferenceId) }, type, false)[0], 201)
                        : Http.Json(data, (int)status);
                }));
                app.MapPut(route + "/{id}", (HttpContext context, string table, string id) => Handle(context, family, table, async type =>
                {
                    var dto = (ISynchronizable)JsonConvert.DeserializeObject(await ReadTextAsync(context), type);
                    var (data, status) = Receive(DataSyncOperation.Update, dto, IdProperty(type).GetValue(dto), context.Session());
                    return Http.Json(data, (int)status);
                }));
                app.MapGet(route + "/reference/{referenceId:guid}", (HttpContext context, string table, Guid referenceId) => Handle(context, family, table, type =>
                {
                    var row = FindByReference(type, referenceId);
                    return Task.FromResult(row == null ? Results.NotFound() : Http.Json(Copy(new List<ISynchronizable> { row }, type, false)[0]));
                }));
                app.MapGet(route + "/{binaryId:guid}/data", (HttpContext context, string table, Guid binaryId) => Handle(context, family, table, type =>
                {
                    var blob = Blob(binaryId);
                    return Task.FromResult(blob == null ? Results.NotFound() : Results.Bytes(blob, "application/octet-stream"));
                }));
                app.MapPost(route + "/{binaryId:guid}/data", (HttpContext context, string table, Guid binaryId) => Handle(context, family, table, async type =>
                {
                    var form = await context.Request.ReadFormAsync();
                    using var blob = new MemoryStream();
                    await form.Files["blob"].CopyToAsync(blob);
                    return Http.Json(StoreBinary(type, binaryId, blob.ToArray(), form["dto"]));
                }));
            }
        }

        private async Task<IResult> Handle(HttpContext context, string family, string table, Func<Type, Task<IResult>> handler)
        {
            var type = Table(family, table);
            if (type == null)
                return Results.NotFound();
            try
            {
                return await handler(type);
            }
            catch (FormatException exception)
            {
                Console.Error.WriteLine($"DataSync {table}: {exception.Message}");
                return Http.Json(new DataSyncValidationError { Message = exception.Message }, 400);
            }
        }

        private static async Task<T> ReadAsync<T>(HttpContext context) => JsonConvert.DeserializeObject<T>(await ReadTextAsync(context));

        public static async Task<string> ReadTextAsync(HttpContext context)
        {
            var body = context.Request.Headers.ContentEncoding.ToString().Contains("gzip")
                ? new GZipStream(context.Request.Body, CompressionMode.Decompress) : context.Request.Body;
            using var reader = new StreamReader(body);
            return await reader.ReadToEndAsync();
        }
    }
}
