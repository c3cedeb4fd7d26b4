/*
 * Keeps a local table store in step with a remote sync service. Local inserts and updates write
 * the row plus a transaction log entry, and PushAsync later replays that log to the server,
 * batched per backend or one row at a time, then stores the row the server returns. PullAsync
 * fetches rows, optionally only those changed since the last sync recorded per table and sync key,
 * and writes them locally. Init must run first, then ConfigureSyncFor for each table, which fills
 * the id, foreign-key and dependency maps and reorders tables so referenced ones come first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Melberel.DataSync.Client.Internal;
using Melberel.DataSync.Core;
using Melberel.DataSync.Core.Utility;
using SQLite;

namespace Melberel.DataSync.Client
{
	public class DataSyncManager : IDataSyncManager
	{
		/// <summary>
		/// Binary tables whose Data is not pulled with the row: pulls add the lazyLoad query
		/// parameter, merges keep local Data, and DownloadBinary fetches the content on demand.
		/// </summary>
		private readonly List<Type> _lazyLoading = new List<Type>();
		/// <summary>
		/// Tables for which InsertAsync keeps a key the caller already set instead of assigning a
		/// new one.
		/// </summary>
		private readonly List<Type> _generateIdIfUnset = new List<Type>();
		/// <summary>
		/// Keyed by ReferenceId. An entry exists while a DownloadBinary task runs and is removed in
		/// that task's finally block, so it is both the "is downloading" flag and what turns
		/// repeated download requests into no-ops.
		/// </summary>
		private readonly Dictionary<Guid, BinaryLazyDownload> _pendingDownloads = new Dictionary<Guid, BinaryLazyDownload>();
		/// <summary>
		/// For each dependent table type, every property carrying a ReferenceAttribute together
		/// with that attribute. MapTable fills it, and the dependency and foreign-key SQL helpers
		/// read it.
		/// </summary>
		private readonly Dictionary<Type, Dictionary<PropertyInfo, ReferenceAttribute>> _referencesMap = new Dictionary<Type, Dictionary<PropertyInfo, ReferenceAttribute>>();
		/// <summary>
		/// Principal table name, then dependent table name, then the dependent CLR type.
		/// DataSyncDependencyMap rows hold only table names, so this is how code gets back to the
		/// type used as the key into _referencesMap.
		/// </summary>
		private readonly Dictionary<string, Dictionary<string, Type>> _dependencyMap = new Dictionary<string, Dictionary<string, Type>>();
		/// <summary>
		/// Property whose Column attribute name is "id" in any letter case; the first such property
		/// per type wins. InsertOrUpdate, InsertAsync, IsIdSet and UpdateServerRow index this
		/// directly, so each table they handle needs such a column.
		/// </summary>
		private readonly Dictionary<Type, PropertyInfo> _idColumnsMap = new Dictionary<Type, PropertyInfo>();
		private readonly DataSyncConfiguration _configuration = new DataSyncConfiguration();
		/// <summary>
		/// Backend base address to feature to supported flag, filled by HasFeatureAsync and read
		/// directly by GetBatchSupportAsync.
		/// </summary>
		private readonly Dictionary<string, Dictionary<Features, bool>> _features = new Dictionary<string, Dictionary<Features, bool>>();
		/// <summary>
		/// Serializes the insert-if-missing path of HandlePullAsyncLastSync for this instance.
		/// </summary>
		private readonly object _lastSyncLocker = new object();
		/// <summary>
		/// Configured table types. RefreshSyncDependencyOrder keeps them ordered so that referenced
		/// tables precede the tables that reference them; EnsureIsConfigured also checks membership
		/// here.
		/// </summary>
		private List<Type> _syncedTables = new List<Type>();
		private IDataSyncBinaryManager _dataSyncBinaryManager;
		/// <summary>
		/// Lazily maps each configured table type to the base address the client reports for it.
		/// ConfigureSyncFor swaps in a new Lazy when a table is added after this was evaluated.
		/// </summary>
		private Lazy<Dictionary<Type, string>> _syncedTablesBackends;
		/// <summary>
		/// Server library version, fetched once by GetVersionAsync and then reused; set to "legacy"
		/// when the version endpoint answers NotFound.
		/// </summary>
		private string _version;

		public DataSyncManager()
		{
			// isThreadSafe true makes MapBackends run at most once per Lazy instance, even when
			// several threads read Value at the same time.
			_syncedTablesBackends = new Lazy<Dictionary<Type, string>>(MapBackends, true);
		}

		private IDataSyncStorage StorageClient { get => _configuration.Storage; }

		private IDataSyncClient HttpClient { get => _configuration.Client; }

		public IDataSyncConfiguration Configuration { get => this._configuration; }

		public bool IsInitialized { get; private set; }

		public event EventHandler SyncChanged;

		public DateTime LastSyncDate { get; private set; }

		/// <summary>
		/// The delegate mutates the existing configuration object in place, and the checks run
		/// afterwards. Storage and Client are always required; UploadHandler and
		/// AuthenticationProvider only when background upload is on.
		/// </summary>
		public void Init(Action<DataSyncConfiguration> configuration)
		{
			configuration.Invoke(this._configuration);
			if (_configuration.Storage == null || _configuration.Client == null)
				throw new InvalidOperationException("Invalid configuration, missing Storage and Client information");

			if (_configuration.EnableBackgroundUpload && _configuration.UploadHandler == null)
				throw new InvalidOperationException("Cannot enable BackgroundUpload without providing a UploadHandler");

			if (_configuration.EnableBackgroundUpload && _configuration.AuthenticationProvider == null)
				throw new InvalidOperationException("Cannot enable BackgroundUpload without providing a AuthenticationProvider");

			// Calling Init again disposes any earlier binary manager before building a new one.
			// With background upload off, the field keeps whatever it already held, and stays null
			// on a first call.
			if (_configuration.EnableBackgroundUpload)
			{
				if (_dataSyncBinaryManager != null)
					_dataSyncBinaryManager.Dispose();

				_dataSyncBinaryManager = new DataSyncBinaryManager(_configuration);
			}

			this.IsInitialized = true;
			// LastSyncDate starts at initialization time and is moved forward only by PushAsync.
			this.LastSyncDate = DateTime.UtcNow;
		}

		/// <summary>
		/// Only the storage system tables are cleared. The configured table list and the in-memory
		/// id, reference and feature maps stay as they were.
		/// </summary>
		public void Clear()
		{
			StorageClient.ClearSystemTables();
		}

		/// <summary>
		/// Requires Init and a primary key on TTable. With deleteExistingData, the table is dropped
		/// and its DataSyncTableControl rows removed, so the next incremental pull for it has no
		/// lower bound. CreateTable then runs in every case.
		/// </summary>
		public void ConfigureSyncFor<TTable>(bool deleteExistingData = true)
			where TTable : ISynchronizable
		{
			if (!this.IsInitialized)
				throw new InvalidOperationException("Not initialized, you must call Init() first.");

			if (!StorageClient.HasPk<TTable>())
				throw new InvalidOperationException("Table has no PK defined");

			if (deleteExistingData)
			{
				var tableName = StorageClient.GetTableName(typeof(TTable));
				StorageClient.DropTable<TTable>();
				StorageClient.Delete<DataSyncTableControl>(p => p.TableName == tableName);
			}
			StorageClient.CreateTable<TTable>();
			_syncedTables.Add(typeof(TTable));
			// A backend map computed earlier would lack the new table, so a fresh Lazy is made. If
			// the map has not been read yet, the existing Lazy will include the table when it
			// first runs.
			if (this._syncedTablesBackends.IsValueCreated)
			{
				this._syncedTablesBackends = new Lazy<Dictionary<Type, string>>(this.MapBackends, true);
			}

			// Re-maps every configured table, this one included, and reorders the list by
			// dependency. An unconfigured referenced table makes this throw.
			this.RefreshSyncDependencyOrder();
		}

		/// <summary>
		/// Adds the table to _lazyLoading after the normal configuration when enableLazyLoading is
		/// set.
		/// </summary>
		public void ConfigureSyncFor<TBinaryTable>(bool enableLazyLoading, bool deleteExistingData = true)
			where TBinaryTable : IBinarySynchronizable
		{
			ConfigureSyncFor<TBinaryTable>(deleteExistingData);
			if (enableLazyLoading)
				_lazyLoading.Add(typeof(TBinaryTable));
		}

		/// <summary>
		/// enableLazyLoading defaults to true here. generateIdIfUnset lets InsertAsync keep a
		/// caller-set key for this table.
		/// </summary>
		public void ConfigureSyncFor<TBinaryTable>(bool generateIdIfUnset, bool deleteExistingData, bool enableLazyLoading = true)
			where TBinaryTable : IBinarySynchronizable
		{
			ConfigureSyncFor<TBinaryTable>(enableLazyLoading, deleteExistingData);
			if (generateIdIfUnset)
				_generateIdIfUnset.Add(typeof(TBinaryTable));
		}

		public async Task PushAsync()
		{
			// The whole log is read oldest first, so entries replay in the order the local changes
			// were made.
			var transactionLogData = StorageClient.Query<DataSyncTransactionLog>().OrderBy(p => p.RecordDate).ToList();
			if (transactionLogData.Count == 0)
				return;

			// The version is looked up through the first entry's table; once cached, later calls
			// skip the request.
			await GetVersionAsync(transactionLogData.First().TableName);

			// True when at least one backend reports batch support. runSequential starts as its
			// inverse, and TryBatchPushAsync can switch it back on.
			var supportsBatchPush = await GetBatchSupportAsync();
			var runSequentialPush = !supportsBatchPush;
			var transactionExceptions = new List<Exception>();

			DataSyncLogger.Log($"Starting PushAsync (Version: {_version})");
			var stopWatch = new Stopwatch();
			stopWatch.Start();
			// The batch pass removes each entry it got a result for from transactionLogData.
			// Entries belonging to backends without batch support stay in the list, and a later
			// sequential pass handles only those remaining entries.
			if (supportsBatchPush)
				(runSequentialPush, transactionExceptions) = await this.TryBatchPushAsync(transactionLogData);

			if (runSequentialPush)
				transactionExceptions.AddRange(await this.SequentialPushAsync(transactionLogData));

			stopWatch.Stop();

			DataSyncLogger.Log($"Ending PushAsync (Version: {_version}) - {stopWatch.ElapsedMilliseconds}ms");

			// _dataSyncBinaryManager is only created when EnableBackgroundUpload is set.
			_dataSyncBinaryManager?.TriggerUploads();

			LastSyncDate = DateTime.UtcNow;

			RaiseOnSyncChanged();

			// Only the first collected exception is rethrown, and only after LastSyncDate and
			// SyncChanged have been updated; the others are not surfaced from here.
			if (transactionExceptions.Count > 0)
				throw transactionExceptions[0];
		}

		/// <summary>
		/// Sends several table pulls in one request. The endpoint is built from the first
		/// operation's table name. The response is keyed by type, and each value's Data is a JSON
		/// array that is stored locally.
		/// </summary>
		public async Task PullAsync(string syncKey, IEnumerable<PullOperation> operations,
			bool shouldIgnoreDelta = false)
		{
			if (operations == null || operations.Any() == false)
				throw new InvalidOperationException("Operations are empty");

			// Each operation must target a configured table. Unless delta is ignored, each one
			// also gets the local values it depends on and the incremental filter for its own
			// table.
			foreach (var operation in operations)
			{
				this.EnsureIsConfigured(operation.DataType);
				if (shouldIgnoreDelta == false)
				{
					AddExistingDependencies(operation);
					AddIncrementalSyncCondition(operation.DataType, operation, syncKey);
				}
			}

			var tableName = this.StorageClient.GetTableName(operations.First().DataType);
			HttpClient.InvokeDataSyncFilter(operations.First().DataType);
			var result = await HttpClient.SendAsync<Dictionary<Type, BatchOperationResult>>(HttpMethod.Post, $"sync/{tableName}Sync/library/pull/batch", operations, true);
			if (result == null)
				return;

			var listType = typeof(List<>);
			foreach (var dataTypeAndResult in result)
			{
				tableName = this.StorageClient.GetTableName(dataTypeAndResult.Key);
				// For example, a result key of type Foo gives List<Foo>, so Newtonsoft
				// deserializes the JSON array into the right element type.
				var fullListType = listType.MakeGenericType(dataTypeAndResult.Key);
				var dataList = JsonConvert.DeserializeObject(dataTypeAndResult.Value.Data, fullListType) as IEnumerable;
				var isLazyLoadingData = _lazyLoading.Contains(dataTypeAndResult.Key);
				if (isLazyLoadingData)
				{
					HandlePullAsyncForLazyLoad(dataList, dataTypeAndResult.Key, tableName);
				}
				else
				{
					foreach (var obj in dataList)
					{
						// Server dates arrive without a kind; marked properties are stamped as UTC
						// before they are stored.
						HandleDateTimeLocal(obj as ISynchronizable);
					}

					StorageClient.InsertOrReplaceAll(dataList.Cast<object>(), true);
				}

				// LastSync is written for each type present in the response. A requested type
				// missing from the response keeps its old LastSync.
				if (shouldIgnoreDelta == false)
					HandlePullAsyncLastSync(tableName, syncKey);
			}
		}

		/// <summary>
		/// Reads the DependOnProperty value of every local row in the DependOn table and attaches
		/// the values to the operation. When that table is empty, ExistingDependencies keeps
		/// whatever value it already had.
		/// </summary>
		private void AddExistingDependencies(PullOperation operation)
		{
			if (operation?.DependOn == null)
				return;

			var tableName = this.StorageClient.GetTableName(operation.DependOn);
			// The whole principal table is loaded and the property is read from each row by
			// reflection.
			var currentData = this.StorageClient.Query(tableName, $"SELECT * FROM {tableName}", Array.Empty<object>());
			if (!currentData.Any())
				return;

			var propertyAccessor = operation.DependOn.GetProperty(operation.DependOnProperty);
			operation.ExistingDependencies = currentData.Select((x) => propertyAccessor.GetValue(x)).ToArray();
		}

		/// <summary>
		/// Pulls a single table. Null options are replaced with defaults so the incremental filter
		/// has an object to write into. A null response writes nothing and leaves LastSync
		/// unchanged.
		/// </summary>
		public async Task PullAsync<TTable>(string syncKey, SyncQueryOptions queryOptions,
			bool shouldIgnoreDelta = false)
			where TTable : ISynchronizable
		{
			this.EnsureIsConfigured<TTable>();
			queryOptions ??= new SyncQueryOptions();
			if (!shouldIgnoreDelta)
				AddIncrementalSyncCondition<TTable>(queryOptions, syncKey);

			var tableName = StorageClient.GetTableName(typeof(TTable));
			var isLazyLoadingData = _lazyLoading.Contains(typeof(TTable));
			// Lazy-loaded binary tables ask the server to leave out Data; the local merge then
			// keeps the Data already stored.
			var lazyLoadingQueryParameter = isLazyLoadingData ? "?lazyLoad=1" : string.Empty;
			var result = await HttpClient.SendAsync<List<TTable>>(HttpMethod.Post,
				$"sync/{tableName}Sync/Pull{lazyLoadingQueryParameter}", queryOptions, false);
			if (result == null)
				return;

			if (isLazyLoadingData)
			{
				HandlePullAsyncForLazyLoad(result, tableName);
			}
			else
			{
				foreach (var obj in result)
				{
					HandleDateTimeLocal(obj);
				}

				StorageClient.InsertOrReplaceAll(result.Cast<Object>(), true);
			}

			if (!shouldIgnoreDelta)
				HandlePullAsyncLastSync(tableName, syncKey);
		}

		/// <summary>
		/// Deletes every local row and every pending log entry for the table, so changes not yet
		/// pushed are discarded. forceFullSync also removes the table's control rows, so the next
		/// pull has no UpdatedAt lower bound.
		/// </summary>
		public async Task PurgeAsync<TTable>(bool forceFullSync = false) where TTable : class, ISynchronizable
		{
			await Task.Run(() =>
			{
				var tableName = this.StorageClient.GetTableName(typeof(TTable));
				this.StorageClient.DeleteAll<TTable>();
				this.StorageClient.Delete<DataSyncTransactionLog>(x => x.TableName == tableName);
				if (forceFullSync)
					this.StorageClient.Delete<DataSyncTableControl>(x => x.TableName == tableName);
			});
		}

		/// <summary>
		/// Wraps a query over the local table together with this manager; a table that is not
		/// configured throws here.
		/// </summary>
		public IDataSyncTable<TTable> GetTable<TTable>() where TTable : class, ISynchronizable, new()
		{
			this.EnsureIsConfigured<TTable>();
			return new DataSyncTable<TTable>(this, StorageClient.Query<TTable>());
		}

		/// <summary>
		/// The table name comes from tableType and rows are read as TTable, so the element type can
		/// differ from the configured type that picks the table.
		/// </summary>
		public IDataSyncTable<TTable> GetBinaryTable<TTable>(Type tableType) where TTable : class, IBinarySynchronizable
		{
			this.EnsureIsConfigured(tableType);

			var tableName = StorageClient.GetTableName(tableType);
			return new DataSyncTable<TTable>(this, StorageClient.Query<TTable>(tableName));
		}

		public async Task InsertOrUpdate<TTable>(TTable row)
			where TTable : ISynchronizable
		{
			await InsertOrUpdate(typeof(TTable), row);
		}

		/// <summary>
		/// Chooses insert or update from the id value: Guid.Empty, or an int of 0 or less, means
		/// the row is new. For example, an int id of 0 inserts and 7 updates. Ids other than Guid
		/// are unboxed as int.
		/// </summary>
		public async Task InsertOrUpdate(Type table, ISynchronizable row)
		{
			EnsureIsConfigured(table);

			var id = this._idColumnsMap[table].GetValue(row);
			if (this._idColumnsMap[table].PropertyType == typeof(Guid))
			{
				if ((Guid) id == Guid.Empty)
					await InsertAsync(table, row);
				else
					await UpdateAsync(table, row);
			}
			else
			{
				if ((int) id <= 0)
					await InsertAsync(table, row);
				else
					await UpdateAsync(table, row);
			}
		}

		public async Task InsertAsync<TTable>(TTable row)
			where TTable : ISynchronizable
		{
			await InsertAsync(typeof(TTable), row);
		}

		/// <summary>
		/// Guid keys get a new sequential Guid. Integer keys get MAX(id)+1, or 1 when the table is
		/// empty; two inserts running at the same time can get the same id.
		/// Tables configured with generateIdIfUnset keep a key already set.
		/// </summary>
		public async Task InsertAsync(Type table, ISynchronizable row)
		{
			EnsureIsConfigured(table);
			await Task.Run(() =>
			{
				var tableName = StorageClient.GetTableName(table);
				// IsIdSet treats a non-empty Guid or a positive int as set; only tables listed in
				// _generateIdIfUnset reach that check.
				if (_generateIdIfUnset.Contains(table) && IsIdSet(table, row))
				{
					// The key already set is kept.
				}
				else if (this._idColumnsMap[table].PropertyType == typeof(Guid))
				{
					var id = SequentialGuid.NewGuid();
					this._idColumnsMap[table].SetValue(row, id);
				}
				else
				{
					var id = 1;
					// COUNT comes first because MAX on an empty table gives NULL. For example,
					// with ids 3 and 5 the count is 2, and MAX(id)+1 gives 6. Both queries use a
					// column literally named id.
					var count = StorageClient.ExecuteScalar<int>($"SELECT COUNT(id) FROM [{tableName}]");
					if (count > 0)
						id = StorageClient.ExecuteScalar<int>($"SELECT MAX(id) + 1 FROM [{tableName}]");

					this._idColumnsMap[table].SetValue(row, id);
				}

				HandleDateTimeLocal(row);
				// The key is read back through storage after the insert. It is the Guid used in
				// the dependency maps and the log, and is separate from the id column set above.
				StorageClient.Insert(row);
				var key = StorageClient.GetTablePrimaryKeyValue(table, row);
				// Records which principal rows this row references, so later key changes or
				// deletions can reach it.
				SaveDependencies(table, tableName, key, row);
				// IsTemporary is copied onto the Created entry, so push and HasPendingSyncChanges
				// can hold the entry back while the row stays temporary.
				StorageClient.Insert(new DataSyncTransactionLog
				{
					Key = key,
					Operation = DataSyncTransactionOperation.Created,
					TableName = tableName,
					IsTemporary = row.IsTemporary
				});
			});
			// SyncChanged is raised after the background insert has finished, on the continuation
			// rather than inside Task.Run.
			RaiseOnSyncChanged();
		}

		/// <summary>
		/// Guid keys count as set when they are non-empty; any other key is unboxed as int and
		/// counts as set when positive.
		/// </summary>
		private bool IsIdSet(Type table, ISynchronizable row)
		{
			var id = this._idColumnsMap[table].GetValue(row);
			return id is Guid guid ? guid != Guid.Empty : (int) id > 0;
		}

		public async Task UpdateAsync<TTable>(TTable row)
			where TTable : ISynchronizable
		{
			await UpdateAsync(typeof(TTable), row);
		}

		/// <summary>
		/// The update work runs on the thread pool, and SyncChanged is raised once it completes.
		/// </summary>
		public async Task UpdateAsync(Type table, ISynchronizable row)
		{
			EnsureIsConfigured(table);
			await Task.Run(() =>
			{
				HandleUpdateAsync(table, row);
			});
			RaiseOnSyncChanged();
		}

		/// <summary>
		/// While a download for the row's ReferenceId is already pending, an already-completed task
		/// is returned instead of the running one; ListenToDownloadEvents gives access to that
		/// running task.
		/// </summary>
		public Task DownloadBinary(Type table, IBinarySynchronizable row, Action<long, long> progressCallback = null,
			CancellationTokenSource userToken = null)
		{
			if (_pendingDownloads.ContainsKey(row.ReferenceId))
				return Task.FromResult(true);

			// Cancellation is swallowed, and other exceptions fault the returned task. In every
			// case the pending entry is removed when the task ends.
			async Task DownloadBinaryAsync()
			{
				try
				{
					var tableName = StorageClient.GetTableName(table);
					await GetVersionAsync(tableName);
					// The binary id depends on the server version, so the version is fetched or
					// read from cache first.
					var getBinaryId = row.GetBinaryId(_version);
					var fileHttpContent = await HttpClient.DownloadFileAsync($"sync/{tableName}Sync/{getBinaryId}/data", table,
						(current, total) =>
						{
							// The progress callback is looked up in the dictionary on every report
							// rather than captured once, so a callback swapped in through
							// ListenToDownloadEvents takes effect mid-download.
							if (_pendingDownloads.ContainsKey(row.ReferenceId))
								_pendingDownloads[row.ReferenceId].ProgressCallback?.Invoke(current, total);
						}, userToken?.Token ?? CancellationToken.None);

					// The bytes are stored Base64-encoded in Data and the row is written back to
					// storage.
					var content = await fileHttpContent.ReadAsByteArrayAsync();
					row.Data = Convert.ToBase64String(content);
					StorageClient.Update(row);
					// DataSyncBinaryChanges keeps the last downloaded content per ReferenceId;
					// this updates the existing record or inserts a new one.
					var binaryChanges = StorageClient.Query<DataSyncBinaryChanges>().FirstOrDefault(p => p.Key == row.ReferenceId);
					if (binaryChanges != null)
					{
						binaryChanges.LastData = row.Data;
						StorageClient.Update(binaryChanges);
					}
					else
					{
						binaryChanges = new DataSyncBinaryChanges
						{
							Key = row.ReferenceId,
							LastData = row.Data
						};
						StorageClient.Insert(binaryChanges);
					}
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					_pendingDownloads.Remove(row.ReferenceId);
				}
			};

			// The task is registered in _pendingDownloads after Task.Run has started it.
			var task = Task.Run(DownloadBinaryAsync);
			var binaryLazyDownload = new BinaryLazyDownload
			{
				Task = task,
				CancellationToken = userToken,
				ProgressCallback = progressCallback
			};
			_pendingDownloads.Add(row.ReferenceId, binaryLazyDownload);
			return task;
		}

		public bool IsDownloading(IBinarySynchronizable binary)
		{
			return _pendingDownloads.ContainsKey(binary.ReferenceId);
		}

		/// <summary>
		/// Replaces the download's progress callback, so only the latest listener gets reports.
		/// When the row is not downloading, the token is null and the returned task is already
		/// complete.
		/// </summary>
		public Task ListenToDownloadEvents(IBinarySynchronizable row, Action<long, long> progressCallback,
			out CancellationTokenSource userToken)
		{
			if (IsDownloading(row))
			{
				var binaryLazyDownload = this._pendingDownloads[row.ReferenceId];
				binaryLazyDownload.ProgressCallback = progressCallback;
				userToken = binaryLazyDownload.CancellationToken;
				return binaryLazyDownload.Task;
			}

			userToken = null;
			return Task.FromResult(true);
		}

		/// <summary>
		/// Pending uploads come back oldest first by RecordDate.
		/// </summary>
		public IList<IDataSyncBinaryUpload> GetPendingUploads()
		{
			return StorageClient.Query<DataSyncBinaryUpload>().OrderBy(p => p.RecordDate)
				.OfType<IDataSyncBinaryUpload>().ToList();
		}

		/// <summary>
		/// Finds the earliest Updated entry for the row and deletes every entry for that row
		/// recorded at or after it. First throws when there is no Updated entry, so callers need at
		/// least one. The local row itself is left unchanged.
		/// </summary>
		public Task RollbackUpdateAsync(Type table, ISynchronizable row)
		{
			return Task.Run(() =>
			{
				var tableName = StorageClient.GetTableName(table);
				var firstOperation = StorageClient.Query<DataSyncTransactionLog>()
					.Where(p => p.Key == row.ReferenceId && p.TableName == tableName &&
					            p.Operation == DataSyncTransactionOperation.Updated)
					.OrderBy(p => p.RecordDate).First();
				StorageClient.Delete<DataSyncTransactionLog>(
					p => p.Key == row.ReferenceId && p.TableName == tableName && p.RecordDate >= firstOperation.RecordDate);
				StorageClient.Delete(firstOperation);
			});
		}

		/// <summary>
		/// _dataSyncBinaryManager exists only after Init with EnableBackgroundUpload, and both this
		/// method and IsUploading use it without a null check.
		/// </summary>
		public void RestoreBinaryUploadQueue(bool force = false)
		{
			this._dataSyncBinaryManager.RestoreUploadQueue(force);
		}

		public bool IsUploading(IBinarySynchronizable binary)
		{
			return this._dataSyncBinaryManager.IsUploading(binary);
		}

		/// <summary>
		/// True when any log entry is neither temporary nor reachable, through dependency maps,
		/// from a temporary entry. For example, temporary A, B dependent on A, and ordinary C give
		/// true; without C the result is false.
		/// </summary>
		public bool HasPendingSyncChanges()
		{
			var transactionLogs = StorageClient.Query<DataSyncTransactionLog>().ToList();
			var temporaryTransactionLogItems = transactionLogs.Where(t => t.IsTemporary).ToList();
			var dependentTemporaryTransactionLogs = new List<DataSyncTransactionLog>();
			temporaryTransactionLogItems.ForEach(ttl =>
			{
				// A temporary entry whose row no longer exists is deleted from storage, but it is
				// still excluded from the count for this call.
				var row = (ISynchronizable)StorageClient.QueryById(ttl.TableName, ttl.Key);
				if (row == null)
					StorageClient.Delete(ttl);
				
				dependentTemporaryTransactionLogs.Add(ttl);
				dependentTemporaryTransactionLogs.AddRange(FindDependentTransactionLogs(ttl, transactionLogs));
			});
			
			return transactionLogs.Any(x => dependentTemporaryTransactionLogs.Contains(x) == false);
		}

		/// <summary>
		/// The filter "1&lt;&gt;1" matches no rows, so only the endpoint's existence is being
		/// tested. NotFound gives false; any other DataSyncException also returns true, and other
		/// exceptions propagate.
		/// </summary>
		public async Task<bool> HasSupportFor<TTable>() where TTable : ISynchronizable
		{
			try
			{
				var tableType = typeof(TTable);
				var tableName = StorageClient.GetTableName(tableType);
				var syncQueryOptions = new SyncQueryOptions
				{
					FilterExpression = "1<>1"
				};
				await HttpClient.SendAsync<List<TTable>>(HttpMethod.Get, $"sync/{tableName}Sync", syncQueryOptions,
					false);
			}
			catch (DataSyncException ex)
			{
				if (ex.Type == DataSyncExceptionType.NotFound)
					return false;
			}

			return true;
		}

		public async Task<bool> HasFeature<TTable>(Features feature) where TTable : ISynchronizable
		{
			// The indexer throws KeyNotFoundException for a table that is not configured.
			var backend = _syncedTablesBackends.Value[typeof(TTable)];
			var tableType = typeof(TTable);
			var tableName = StorageClient.GetTableName(tableType);

			return await HasFeatureAsync(backend, tableName, feature);
		}

		/// <summary>
		/// Copies only Version from the given row onto the stored row and keeps every other local
		/// value, so the next push of that row carries this version. The cast needs the stored row
		/// to be a Synchronizable.
		/// </summary>
		public void OverwriteServerChanges(Type table, ISynchronizable row)
		{
			var key = StorageClient.GetTablePrimaryKeyValue(table, row);
			var tableName = StorageClient.GetTableName(table);
			var oldRow = (Synchronizable) StorageClient.QueryById(tableName, key);
			oldRow.Version = row.Version;
			StorageClient.Update(oldRow);
		}

		/// <summary>
		/// Sends one batch request per backend that supports batching. Each result is matched back
		/// to its log entry by TransactionLogId and then goes through UpdateTransactionDataAsync.
		/// </summary>
		private async Task<(bool runSequential, List<Exception> TransactionExceptions)> TryBatchPushAsync(
			List<DataSyncTransactionLog> transactionLogData)
		{
			var transactionExceptions = new List<Exception>();
			var backendsWithBatchGroups = BuildBatchGroups(transactionLogData);

			var runSequential = false;
			var stopwatch = new Stopwatch();

			try
			{
				foreach (var batchGroup in backendsWithBatchGroups)
				{
					// A backend without batch support is skipped, its entries stay in
					// transactionLogData, and the sequential pass is requested.
					if (!await HasFeatureAsync(batchGroup.Key, batchGroup.Value.TableName, Features.SupportsBatchRequests))
					{
						runSequential = true;
						continue;
					}

					var compress = await HasFeatureAsync(batchGroup.Key, batchGroup.Value.TableName, Features.SupportsCompression);
					DataSyncLogger.Log($"Starting BatchPushAsync Http Request (Backend: {batchGroup.Key} / compression: {compress})");
					stopwatch.Restart();
					// The filter runs with a table type before the request, as MapBackends does
					// before reading BaseAddress, so the request goes to the group's backend.
					HttpClient.InvokeDataSyncFilter(batchGroup.Value.ReferenceTable.GetType());
					var result = await HttpClient.SendAsync<List<BatchOperationResult>>(HttpMethod.Post,
						$"sync/{batchGroup.Value.TableName}Sync/library/batch", batchGroup.Value.BatchEnvelopes, true,
						compress);
					DataSyncLogger.Log($"Ending BatchPushAsync Http Request (Backend: {batchGroup.Key} / compression: {compress}) - {stopwatch.ElapsedMilliseconds}ms");
					stopwatch.Stop();
					foreach (var operationsResult in result)
					{
						// For a skipped result, the binary upload is disposed without completing,
						// and the entry stays both in the list and in the stored log.
						if (operationsResult.Skipped)
						{
							if (batchGroup.Value.BinaryOperations.ContainsKey(operationsResult.TransactionLogId))
								batchGroup.Value.BinaryOperations[operationsResult.TransactionLogId].Dispose();

							continue;
						}

						(var transactionLogRow, var oldRow) =
							batchGroup.Value.TransactionLogRows[operationsResult.TransactionLogId];
						// Removing the entry keeps the sequential pass from sending it a second
						// time.
						transactionLogData.Remove(transactionLogRow);
						try
						{
							// The binary upload completes only for a succeeded result, and a
							// failure is thrown so that the retry and rollback handling applies.
							// On a retry this callback runs again with the same result, so a
							// concurrency failure is rethrown on its second pass.
							await UpdateTransactionDataAsync(transactionLogRow, oldRow, async () =>
							{
								if (batchGroup.Value.BinaryOperations.ContainsKey(operationsResult.TransactionLogId))
								{
									if (operationsResult.Succeded)
										await batchGroup.Value.BinaryOperations[operationsResult.TransactionLogId]
											.CompleteAsync();

									batchGroup.Value.BinaryOperations[operationsResult.TransactionLogId].Dispose();
								}

								if (!operationsResult.Succeded)
									throw DataSyncExceptionHelper.HandleDataSyncError(this, operationsResult.StatusCode,
										operationsResult.Data, operationsResult.DataType);

								return JsonConvert.DeserializeObject(operationsResult.Data, operationsResult.DataType) as
									ISynchronizable;
							});
						}
						catch (Exception ex)
						{
							DataSyncLogger.Log(
								$"Error syncing {transactionLogRow.Operation} operation for {transactionLogRow.TableName} with key {transactionLogRow.Key}");
							transactionExceptions.Add(ex);
						}
					}
				}
			}
			catch (Exception ex)
			{
				transactionExceptions.Add(ex);
			}

			return (runSequential, transactionExceptions);
		}

		/// <summary>
		/// Walks the log oldest first. An entry whose row is gone is deleted from the log. A
		/// temporary row's entry, together with every entry that depends on it, is left out. Each
		/// remaining entry joins its backend's group with a binary upload handler and an envelope
		/// listing the ids of its dependent entries.
		/// </summary>
		private Dictionary<string, DataSyncBatchGroup> BuildBatchGroups(
			List<DataSyncTransactionLog> transactionLogData)
		{
			var backendsWithBatchGroups = new Dictionary<string, DataSyncBatchGroup>();
			var createdTemporaryTransactions = new List<DataSyncTransactionLog>();
			foreach (var transactionLogRow in transactionLogData)
			{
				if (createdTemporaryTransactions.Contains(transactionLogRow))
					continue;
				
				var oldRow = (ISynchronizable)StorageClient.QueryById(transactionLogRow.TableName, transactionLogRow.Key);
				if (oldRow == null)
				{
					StorageClient.Delete<DataSyncTransactionLog>(p => p.Id == transactionLogRow.Id);
					continue;
				}
				
				var dependentTransactionLogs = FindDependentTransactionLogs(transactionLogRow, transactionLogData);
				if (oldRow.IsTemporary)
				{
					createdTemporaryTransactions.Add(transactionLogRow);
					createdTemporaryTransactions.AddRange(dependentTransactionLogs);
					continue;
				}

				// MobileDate is set from RecordDate before the row is serialized into the
				// envelope.
				oldRow.MobileDate = HandleMobileDateLocal(oldRow);
				var backend = _syncedTablesBackends.Value[oldRow.GetType()];
				if (!backendsWithBatchGroups.ContainsKey(backend))
					backendsWithBatchGroups.Add(backend, new DataSyncBatchGroup(oldRow, transactionLogRow.TableName));

				var batchGroup = backendsWithBatchGroups[backend];
				// Groups are keyed by log entry Id, so a row with two entries appears twice, each
				// time with its own envelope.
				batchGroup.TransactionLogRows.Add(transactionLogRow.Id, (transactionLogRow, oldRow));
				batchGroup.BinaryOperations.Add(transactionLogRow.Id,
					new BinaryLazyUpload(_configuration, _dataSyncBinaryManager, oldRow));
				batchGroup.BatchEnvelopes.Add(transactionLogRow.ToBatchOperationEnvelope(oldRow,
					dependentTransactionLogs.Select((x) => x.Id).ToList()));
			}

			return backendsWithBatchGroups;
		}

		/// <summary>
		/// Sends the entries one at a time, with the same skip rules for missing and temporary
		/// rows. When a Created entry fails, the entries that depend on it are skipped for the rest
		/// of the pass; a failed Updated entry skips nothing.
		/// </summary>
		private async Task<List<Exception>> SequentialPushAsync(List<DataSyncTransactionLog> transactionLogData)
		{
			var result = new List<Exception>();
			var skippedTransactions = new List<DataSyncTransactionLog>();
			foreach (var transactionLogRow in transactionLogData)
			{
				if (skippedTransactions.Contains(transactionLogRow))
					continue;

				var oldRow = (ISynchronizable) StorageClient.QueryById(transactionLogRow.TableName,
					transactionLogRow.Key);
				if (oldRow == null)
				{
					StorageClient.Delete<DataSyncTransactionLog>(p => p.Id == transactionLogRow.Id);
					continue;
				}

				if (oldRow.IsTemporary)
				{
					skippedTransactions.Add(transactionLogRow);
					skippedTransactions.AddRange(this.FindDependentTransactionLogs(transactionLogRow, transactionLogData));
					continue;
				}

				try
				{
					await UpdateTransactionDataAsync(transactionLogRow, oldRow,
						async () => await HandleTransactionDataOperation(transactionLogRow, oldRow));
				}
				catch (Exception ex)
				{
					DataSyncLogger.Log(
						$"Error syncing {transactionLogRow.Operation} operation for {transactionLogRow.TableName} with key {transactionLogRow.Key}");
					result.Add(ex);
					if (transactionLogRow.Operation == DataSyncTransactionOperation.Created)
						skippedTransactions.AddRange(this.FindDependentTransactionLogs(transactionLogRow, transactionLogData));
				}
			}

			return result;
		}

		/// <summary>
		/// createdOffline means a Created entry for this row is still unpushed. The row must
		/// already exist locally, because its stored copy is read and compared. When nothing
		/// differs and Version, UpdatedAt and MobileDate all match, nothing is written.
		/// </summary>
		private void HandleUpdateAsync(Type table, ISynchronizable row)
		{
			var key = StorageClient.GetTablePrimaryKeyValue(table, row);
			var tableName = StorageClient.GetTableName(table);

			var createdOffline = StorageClient.Query<DataSyncTransactionLog>().Any(p =>
				p.TableName == tableName && p.Key == key && p.Operation == DataSyncTransactionOperation.Created);

			// A row created offline and then made inactive is removed entirely rather than logged,
			// because the server has never seen it.
			if (createdOffline && row.IsInactive)
			{
				HandleUpdateAsyncForDataCreatedOfflineThatIsInactive(table, row, tableName, key);
				return;
			}

			var oldRow = (ISynchronizable) StorageClient.QueryById(tableName, key);
			if (ChangeDetected(oldRow, row) == false && row.Version == oldRow.Version &&
			    row.UpdatedAt == oldRow.UpdatedAt &&
			    row.MobileDate == oldRow.MobileDate)
				return;

			// A row without a Version takes the stored one. When both have UpdatedAt, the newer
			// side's Version wins: a row at 10:05 against a stored 10:00 keeps its own, and one at
			// 09:55 takes the stored one.
			if (row.Version == null && oldRow.Version != null)
			{
				((Synchronizable) row).Version = oldRow.Version;
			}
			else
			{
				if (row.UpdatedAt != null && oldRow.UpdatedAt != null)
				{
					((Synchronizable) row).Version = (row.UpdatedAt > oldRow.UpdatedAt) ? row.Version : oldRow.Version;
				}
			}

			HandleDateTimeLocal(row);
			StorageClient.Update(row);
			// The result says whether any dependency map changed; for rows created offline, that
			// decides whether an Updated entry is added.
			var dependencyUpdated = SaveDependencies(table, tableName, key, row);
			HandleUpdateAsyncDataSyncTransactionLog(tableName, key, createdOffline, dependencyUpdated, row.IsTemporary);
		}

		/// <summary>
		/// Deletes the row, its log entries and the maps where it is the dependent, then removes
		/// rows that depend on it through DeleteDependencies.
		/// </summary>
		private void HandleUpdateAsyncForDataCreatedOfflineThatIsInactive(Type table, ISynchronizable row,
			string tableName, Guid key)
		{
			StorageClient.Delete(row);
			StorageClient.Delete<DataSyncTransactionLog>(p => p.TableName == tableName && p.Key == key);
			StorageClient.Delete<DataSyncDependencyMap>(p =>
				p.DependentTableName == tableName && p.DependentPrimaryKeyValue == key);
			DeleteDependencies(table, row);
		}

		/// <summary>
		/// For rows the server already knows, earlier entries are replaced by a single Updated
		/// entry, so repeated edits collapse into one. For rows created offline, the Created entry
		/// stays, and an Updated entry is added only when dependency maps changed.
		/// </summary>
		private void HandleUpdateAsyncDataSyncTransactionLog(string tableName, Guid key, bool createdOffline,
			bool dependencyUpdated, bool isTemporary)
		{
			if (createdOffline == false)
			{
				StorageClient.Delete<DataSyncTransactionLog>(p => p.TableName == tableName && p.Key == key);
			}

			if (createdOffline == false || dependencyUpdated)
			{
				StorageClient.Insert(new DataSyncTransactionLog
				{
					Key = key,
					Operation = DataSyncTransactionOperation.Updated,
					TableName = tableName,
					IsTemporary = isTemporary,
				});
			}

			// When doing an update on a created offline, update transaction log with new attribute (hacky)
			if (createdOffline)
			{
				// Single throws when there is not exactly one matching Created entry.
				var transactionLogRow =
					StorageClient.Query<DataSyncTransactionLog>().Single(p => p.TableName == tableName && p.Key == key &&
						p.Operation == DataSyncTransactionOperation.Created);
				if (transactionLogRow.IsTemporary != isTemporary)
				{
					transactionLogRow.IsTemporary = isTemporary;
					StorageClient.Update(transactionLogRow);
				}
			}
		}

		private void HandlePullAsyncForLazyLoad<TTable>(List<TTable> result, string tableName)
		{
			HandlePullAsyncForLazyLoad(result, typeof(TTable), tableName);
		}

		/// <summary>
		/// Rows new to local storage are inserted as they arrived. Existing rows are updated,
		/// keeping local Data when the sizes match. A server-inactive row stays active while the
		/// local copy is active or still uploading.
		/// </summary>
		private void HandlePullAsyncForLazyLoad(IEnumerable result, Type table, string tableName)
		{
			foreach (var resultItem in result.Cast<IBinarySynchronizable>())
			{
				var key = StorageClient.GetTablePrimaryKeyValue(table, resultItem);
				var binaryRow = (IBinarySynchronizable) StorageClient.QueryById(tableName, key);
				if (binaryRow == null)
				{
					StorageClient.Insert(resultItem, true);
				}
				else
				{
					// Server Sync never updates the Data, so there's not reason to overwrite our local Data
					if (string.IsNullOrWhiteSpace(binaryRow.Data) == false && binaryRow.Size == resultItem.Size)
						resultItem.Data = binaryRow.Data;

					if (resultItem.IsInactive)
					{
						if (binaryRow.IsInactive == false || _dataSyncBinaryManager?.IsUploading(binaryRow) == true)
						{
							// For example, with local Data present, local Size 2048, and a server
							// row that is inactive with Size 0, an active local copy restores Size
							// 2048 and the Data.
							if (string.IsNullOrWhiteSpace(binaryRow.Data) == false && resultItem.Size == 0)
							{
								resultItem.Size = binaryRow.Size;
								resultItem.Data = binaryRow.Data;
							}

							resultItem.IsInactive = false;
						}
					}

					StorageClient.Update(resultItem, true);
				}
			}
		}

		/// <summary>
		/// Updating an existing control row needs no lock. Creating one re-checks under the lock,
		/// so two pulls through this instance for the same table and key create only one row.
		/// </summary>
		private void HandlePullAsyncLastSync(string tableName, string syncKey)
		{
			var tableControl = StorageClient.Query<DataSyncTableControl>().FirstOrDefault(p =>
				p.TableName == tableName && p.SyncKey == syncKey);
			if (tableControl != null)
			{
				tableControl.LastSync = DateTime.UtcNow;
				StorageClient.Update(tableControl, true);
			}
			else
			{
				lock (_lastSyncLocker)
				{
					tableControl = StorageClient.Query<DataSyncTableControl>().FirstOrDefault(p =>
						p.TableName == tableName && p.SyncKey == syncKey);
					if (tableControl == null)
					{
						tableControl = new DataSyncTableControl(tableName)
						{
							SyncKey = syncKey
						};
						StorageClient.Insert(tableControl, true);
					}
					else
					{
						tableControl.LastSync = DateTime.UtcNow;
						StorageClient.Update(tableControl, true);
					}
				}
			}
		}
		
		/// <summary>
		/// Runs the callback that talks to the server, deletes the log entry, and stores the
		/// returned row. The loop runs at most twice: a first concurrency failure whose server
		/// entry matches the local row, apart from Version, UpdatedAt and MobileDate, stores that
		/// entry and retries when applyRetryPolicy is true.
		/// </summary>
		private async Task UpdateTransactionDataAsync(DataSyncTransactionLog transactionLogRow, ISynchronizable oldRow, Func<Task<ISynchronizable>> getNewRowFunc, bool applyRetryPolicy = true)
		{
			bool retry;
			var retryCount = 0;
			do
			{
				retry = false;
				retryCount++;
				try
				{
					oldRow.MobileDate = this.HandleMobileDateLocal(oldRow);

					var newRow = await getNewRowFunc.Invoke();
					
					// The entry is deleted only after the callback returns, so a rethrown failure
					// leaves it in the log for the next push.
					StorageClient.Delete<DataSyncTransactionLog>(p => p.Id == transactionLogRow.Id);

					if (newRow != null)
					{
						// The lazy-loading merge runs before the dates are stamped and the row is
						// stored. Dependency maps are then moved from the old key values to the
						// new ones.
						HandleBinaryLazyLoading(oldRow, newRow);
						HandleDateTimeLocal(newRow);
						StorageClient.Update(newRow);
						this.RefreshDependencies(transactionLogRow.TableName, oldRow, newRow);
					}
				}
				catch (DataSyncException ex)
				{
					ex.ObjectFriendlyIdentification = oldRow?.ToString();
					switch (ex.Type)
					{
						// A second concurrency failure, one without a server entry, or one whose
						// entry differs locally is rethrown.
						case DataSyncExceptionType.Concurrency:
							var entry = ex.EntriesAsISynchronizables().FirstOrDefault();
							if (retryCount == 1 && entry != null && ChangeDetected(oldRow, entry) == false)
							{
								retry = applyRetryPolicy;
								StorageClient.Update(entry);
								oldRow = entry;
							}
							else
							{
								throw;
							}

							break;
						// A reference failure rolls back the row's Created entry and its later
						// entries without rethrowing, so the push moves on.
						case DataSyncExceptionType.Reference:
							RollbackCreateAsync(oldRow);
							break;
						// NotFound deletes the local row and its entry without rethrowing.
						case DataSyncExceptionType.NotFound:
							if (oldRow != null)
								StorageClient.Delete(oldRow);

							StorageClient.Delete<DataSyncTransactionLog>(p => p.Id == transactionLogRow.Id);
							break;
						default:
							// The stored LastError makes CreateServerRow check for an existing
							// server row before posting again.
							transactionLogRow.LastError = ex.Message;
							StorageClient.Update(transactionLogRow);
							throw;
					}
				}
			} while (retry);
		}

		/// <summary>
		/// Dispatches on the entry's operation and logs its timing. Operations other than Created
		/// and Updated return null, so the caller only deletes their entry.
		/// </summary>
		private async Task<ISynchronizable> HandleTransactionDataOperation(
			DataSyncTransactionLog transactionLogRow, ISynchronizable oldRow)
		{
			var stopwatch = new Stopwatch();
			DataSyncLogger.Log(
				$"Starting SequentialPushAsync Http Request (Table: {transactionLogRow.TableName} | Backend: {_syncedTablesBackends.Value[oldRow.GetType()]})");
			stopwatch.Restart();
			ISynchronizable newRow = null;
			switch (transactionLogRow.Operation)
			{
				case DataSyncTransactionOperation.Created:
					newRow = await CreateServerRow(transactionLogRow, oldRow);
					break;
				case DataSyncTransactionOperation.Updated:
					newRow = await UpdateServerRow(transactionLogRow, oldRow);
					break;
			}

			DataSyncLogger.Log(
				$"Ending SequentialPushAsync Http Request (Table: {transactionLogRow.TableName} | Backend: {_syncedTablesBackends.Value[oldRow.GetType()]}) - {stopwatch.ElapsedMilliseconds}ms");
			stopwatch.Stop();
			return newRow;
		}

		/// <summary>
		/// RecordDate is turned to local time only for types whose full name contains the listed
		/// text. The result always has kind Unspecified and keeps its clock value.
		/// </summary>
		private DateTime HandleMobileDateLocal(ISynchronizable oldRow)
		{
			var recordDate = oldRow.RecordDate;
#pragma warning disable CA1416 // Validate platform compatibility
			if (oldRow.GetType().ToString().Contains("GuardTour"))
				recordDate = oldRow.RecordDate.ToLocalTime();
#pragma warning restore CA1416 // Validate platform compatibility

			return DateTime.SpecifyKind(recordDate, DateTimeKind.Unspecified);
		}

		/// <summary>
		/// Only properties marked DateTimeLocal are touched. The kind is set to Utc without
		/// shifting the value, so 14:30 Unspecified becomes 14:30 Utc. Null nullable values are
		/// left as they are.
		/// </summary>
		private void HandleDateTimeLocal(ISynchronizable newRow)
		{
			// Server sends DateTimeKing.Unspecified dates
			var dateTimeFields = newRow.GetType().GetRuntimeProperties()
				.Where(p => p.GetCustomAttribute<DateTimeLocalAttribute>() != null).ToList();
			foreach (var dateTimeField in dateTimeFields)
			{
				if (typeof(DateTime?).IsAssignableFrom(dateTimeField.PropertyType))
				{
					var dateTime = (DateTime?) dateTimeField.GetValue(newRow);

					// Handles null values
					if (dateTime.HasValue)
					{
						dateTimeField.SetValue(newRow, DateTime.SpecifyKind(dateTime.Value, DateTimeKind.Utc));
					}
				}
				else
				{
					var dateTime = (DateTime) dateTimeField.GetValue(newRow);
					dateTimeField.SetValue(newRow, DateTime.SpecifyKind(dateTime, DateTimeKind.Utc));
				}
			}
		}

		/// <summary>
		/// Compares every runtime property of oldRow's type except Version, UpdatedAt, MobileDate
		/// and [Ignore] properties, using object.Equals on the boxed values. Returns true at the
		/// first difference.
		/// </summary>
		private bool ChangeDetected(ISynchronizable oldRow, ISynchronizable newRow)
		{
			var props = oldRow.GetType().GetRuntimeProperties();
			foreach (var prop in props)
			{
				if (prop.Name == nameof(Synchronizable.Version) ||
				    prop.Name == nameof(Synchronizable.UpdatedAt) ||
				    prop.Name == nameof(Synchronizable.MobileDate) ||
				    prop.GetCustomAttribute<IgnoreAttribute>() != null)
					continue;

				var oldValue = prop.GetValue(oldRow);
				var newValue = prop.GetValue(newRow);

				if (oldValue != null && oldValue.GetType().BaseType == typeof(ISynchronizable))
					continue;

				if (newValue != null && newValue.GetType().BaseType == typeof(ISynchronizable))
					continue;

				// Because SQLite precision
				if (prop.PropertyType == typeof(DateTime))
					if (Math.Abs(((DateTime) oldValue).Subtract((DateTime) newValue).TotalSeconds) < 1)
						continue;

				if (Equals(oldValue, newValue) == false)
					return true;
			}

			return false;
		}

		/// <summary>
		/// When an earlier attempt left LastError, the server is first asked for the row by
		/// ReferenceId. A found row is used without posting again, NotFound falls through to the
		/// POST, and any other error propagates.
		/// </summary>
		private async Task<ISynchronizable> CreateServerRow(DataSyncTransactionLog transactionLogRow,
			ISynchronizable oldRow)
		{
			ISynchronizable newRow = null;
			if (string.IsNullOrWhiteSpace(transactionLogRow.LastError) == false)
			{
				try
				{
					var nonNullNewRow = await HttpClient.SendAsync(HttpMethod.Get,
						$"sync/{transactionLogRow.TableName}Sync/reference/{oldRow.ReferenceId}", oldRow.GetType());
					newRow = (ISynchronizable) nonNullNewRow;
				}
				catch (DataSyncException ex)
				{
					if (ex.Type != DataSyncExceptionType.NotFound)
						throw;
				}
			}

			if (newRow == null)
			{
				// The binary upload handler wraps the POST and completes only after the server has
				// returned the created row.
				using (var binaryLazyUploadHandler =
					new BinaryLazyUpload(Configuration, _dataSyncBinaryManager, oldRow))
				{
					
					var nonNullNewRow = await HttpClient.SendAsync(HttpMethod.Post,
						$"sync/{transactionLogRow.TableName}Sync", oldRow.GetType(), oldRow);
					newRow = (ISynchronizable) nonNullNewRow;
					await binaryLazyUploadHandler.CompleteAsync();
				}
			}

			return newRow;
		}

		/// <summary>
		/// Sends a PUT to the row's id taken from _idColumnsMap, then completes the binary upload.
		/// </summary>
		private async Task<ISynchronizable> UpdateServerRow(DataSyncTransactionLog transactionLogRow,
			ISynchronizable oldRow)
		{
			ISynchronizable newRow;
			using (var binaryLazyUploadHandler =
				new BinaryLazyUpload(Configuration, _dataSyncBinaryManager, oldRow))
			{
				var id = this._idColumnsMap[oldRow.GetType()].GetValue(oldRow);
				var nonNullNewRow = await HttpClient.SendAsync(HttpMethod.Put,
					$"sync/{transactionLogRow.TableName}Sync/{id}", oldRow.GetType(), oldRow);
				newRow = (ISynchronizable) nonNullNewRow;
				await binaryLazyUploadHandler.CompleteAsync();
			}

			return newRow;
		}

		/// <summary>
		/// Only for lazy-loaded tables: the server row comes back without Data, so local Data is
		/// copied over and recorded in DataSyncBinaryChanges when no record exists yet. The
		/// server's inactive flag is cleared while the local copy is active or uploading.
		/// </summary>
		private void HandleBinaryLazyLoading(ISynchronizable oldRow, ISynchronizable newRow)
		{
			if (_lazyLoading.Contains(oldRow.GetType()))
			{
				var oldBinaryRow = oldRow as IBinarySynchronizable;
				var newBinaryRow = newRow as IBinarySynchronizable;
				if (string.IsNullOrWhiteSpace(oldBinaryRow.Data) == false &&
				    string.IsNullOrWhiteSpace(newBinaryRow.Data) == true)
				{
					newBinaryRow.Data = oldBinaryRow.Data;
					if (StorageClient.Query<DataSyncBinaryChanges>().Any(p => p.Key == oldRow.ReferenceId) == false)
					{
						StorageClient.Insert(new DataSyncBinaryChanges
						{
							Key = oldBinaryRow.ReferenceId,
							LastData = oldBinaryRow.Data
						});
					}
				}
				
				if (newBinaryRow.IsInactive)
				{
					if (oldBinaryRow.IsInactive == false || _dataSyncBinaryManager?.IsUploading(oldBinaryRow) == true)
					{
						newBinaryRow.IsInactive = false;
					}
				}
			}
		}

		/// <summary>
		/// Runs synchronously despite its name. Removes the row's Created entry and every entry for
		/// the row recorded at or after it. The local row stays.
		/// </summary>
		private void RollbackCreateAsync(ISynchronizable row)
		{
			var tableName = StorageClient.GetTableName(row.GetType());
			var firstOperation = StorageClient.Query<DataSyncTransactionLog>().FirstOrDefault(p =>
				p.Key == row.ReferenceId && p.TableName == tableName && p.Operation == DataSyncTransactionOperation.Created);
			if (firstOperation != null)
			{
				StorageClient.Delete<DataSyncTransactionLog>(p =>
					p.Key == row.ReferenceId && p.TableName == tableName && p.RecordDate >= firstOperation.RecordDate);
				StorageClient.Delete(firstOperation);
			}
		}

		private void EnsureIsConfigured<TTable>()
		{
			EnsureIsConfigured(typeof(TTable));
		}

		/// <summary>
		/// Checks membership in _syncedTables, which ConfigureSyncFor fills.
		/// </summary>
		private void EnsureIsConfigured(Type table)
		{
			if (!this._syncedTables.Contains(table))
				throw new InvalidOperationException($"The table {table.Name} isn't configured for offline sync");
		}

		private void AddIncrementalSyncCondition<TTable>(SyncQueryOptions queryOptions, string syncKey)
			where TTable : ISynchronizable
		{
			AddIncrementalSyncCondition(typeof(TTable), queryOptions, syncKey);
		}

		private void AddIncrementalSyncCondition(Type tableType, SyncQueryOptions queryOptions, string syncKey)
		{
			queryOptions.FilterExpression =
				this.GetIncrementalSyncCondition(tableType, queryOptions.FilterExpression, syncKey);
		}

		private void AddIncrementalSyncCondition(Type tableType, PullOperation pullOperation, string syncKey)
		{
			pullOperation.FilterExpression =
				this.GetIncrementalSyncCondition(tableType, pullOperation.FilterExpression, syncKey);
		}

		/// <summary>
		/// The caller's filter is always widened with inactive rows updated since the local current
		/// time. With incremental sync on and a control row present, the UpdatedAt lower bound is
		/// ANDed in front. For example, filter A gives ((UpdatedAt &gt;= LastSync) and ((A) OR
		/// (inactive rows since now))).
		/// </summary>
		private string GetIncrementalSyncCondition(Type tableType, string filterExpression, string syncKey)
		{
			filterExpression =
				$"({filterExpression}) OR (IsInactive = True and UpdatedAt >= Datetime(\"{DateTime.Now:yyyy-MM-ddTHH:mm:ss}\"))";
			if (!_configuration.EnableIncrementalSync)
				return filterExpression;

			var tableName = StorageClient.GetTableName(tableType);
			var tableControl = StorageClient.Query<DataSyncTableControl>().FirstOrDefault(p =>
				p.TableName == tableName && p.SyncKey == syncKey);

			// Without a control row, as on the first pull or after a purge with forceFullSync,
			// there is no lower bound.
			if (tableControl == null)
				return filterExpression;

			var incrementalSyncFilter =
				$@"UpdatedAt >= Datetime(""{tableControl.LastSync.ToString("yyyy-MM-ddTHH:mm:ss")}"")";
			return string.IsNullOrWhiteSpace(filterExpression)
				? incrementalSyncFilter
				: $@"(({incrementalSyncFilter}) and ({filterExpression}))";
		}

		/// <summary>
		/// After the server returns a row, finds every dependency map pointing at the row's key and
		/// rewrites the foreign-key columns in each dependent row.
		/// </summary>
		private void RefreshDependencies(string principalTableName, ISynchronizable oldRow, ISynchronizable newRow)
		{
			var principalPrimaryKeyValue = this.StorageClient.GetTablePrimaryKeyValue(oldRow.GetType(), oldRow);
			var dependencies = this.StorageClient.Query<DataSyncDependencyMap>()
				.Where(p => p.PrincipalTableName == principalTableName && p.PrincipalPrimaryKeyValue == principalPrimaryKeyValue).ToList();
			dependencies.ForEach((dependency) =>
			{
				var dependentTable = this._dependencyMap[dependency.PrincipalTableName][dependency.DependentTableName];
				var foreignKeys = this._referencesMap[dependentTable].Where((x) => StorageClient.GetTableName(x.Value.ReferencedTable) == dependency.PrincipalTableName).ToList();
				this.RefreshForeignKeyForDependency(foreignKeys, dependency, oldRow, newRow);
			});
		}

		/// <summary>
		/// Builds SET from the new values and WHERE from the old values of each foreign key that
		/// differs. It updates the dependent row, then counts rows still matching the old values;
		/// the map is deleted when none match, or when no key differed at all.
		/// </summary>
		private void RefreshForeignKeyForDependency(List<KeyValuePair<PropertyInfo, ReferenceAttribute>> foreignKeys, DataSyncDependencyMap dependency, ISynchronizable oldRow, ISynchronizable newRow)
		{
			if (foreignKeys?.Any() != true)
				return;

			const string updateStatement = "UPDATE [{0}] SET {1} WHERE [{2}] = '{3}' AND {4}";
			const string checkIfNeedsToExistStatement = "SELECT Count(*) FROM [{0}] WHERE [{1}] = '{2}' AND {3}";

			var setClause = new StringBuilder();
			var whereClause = new StringBuilder();
			foreach (var foreignKey in foreignKeys)
			{
				var foreignKeyValueOld = foreignKey.Value.GetValue(oldRow);
				var foreignKeyValueNew = foreignKey.Value.GetValue(newRow);
				if (foreignKeyValueOld == foreignKeyValueNew)
					continue;
				
				var needsQuotes = foreignKeyValueNew is Guid || foreignKeyValueNew is string;
				if (setClause.Length > 0)
					setClause.Append(", ");

				// Guid and string values are quoted with single quotes doubled, so a'b becomes
				// 'a''b'. Other values are written unquoted.
				setClause.Append($"[{foreignKey.Key.Name}] = {(needsQuotes ? $"'{foreignKeyValueNew?.ToString().Replace("'", "''")}'" : foreignKeyValueNew)}");
				if (whereClause.Length > 0)
					whereClause.Append(" AND ");

				whereClause.Append(
					$"[{foreignKey.Key.Name}] = {(needsQuotes ? $"'{foreignKeyValueOld?.ToString().Replace("'", "''")}'" : foreignKeyValueOld)}");
			}

			if (setClause.Length > 0 && whereClause.Length > 0)
			{
				var updateStatementKeys = string.Format(updateStatement, dependency.DependentTableName, setClause,
					this.StorageClient.GetColumnName(dependency.DependentTableName, dependency.DependentPrimaryKeyName),
					dependency.DependentPrimaryKeyValue, whereClause);
				this.StorageClient.Execute(updateStatementKeys);

				var checkIfNeedsToExist = string.Format(checkIfNeedsToExistStatement, dependency.DependentTableName,
					this.StorageClient.GetColumnName(dependency.DependentTableName, dependency.DependentPrimaryKeyName),
					dependency.DependentPrimaryKeyValue, whereClause);
				var count = this.StorageClient.ExecuteScalar<int>(checkIfNeedsToExist);
				if (count <= 0)
					this.StorageClient.Delete(dependency);
			}
			else
			{
				this.StorageClient.Delete(dependency);
			}
		}

		/// <summary>
		/// For each foreign-key property: a null value deletes an existing map and counts as a
		/// change. A principal not found locally deletes the map without counting. Otherwise the
		/// map is inserted, or updated when its values differ. Returns whether anything counted as
		/// a change.
		/// </summary>
		private bool SaveDependencies(Type table, string tableName, Guid key, ISynchronizable row)
		{
			if (this._referencesMap.ContainsKey(table) == false)
				return false;

			var dependencyUpdate = false;
			foreach (var foreignKey in this._referencesMap[table])
			{
				var principalTableName = StorageClient.GetTableName(foreignKey.Value.ReferencedTable);
				var dependentPrimaryKeyName = StorageClient.GetTablePrimaryKeyName(table);
				var existingDependencyMap = this.StorageClient.Query<DataSyncDependencyMap>().FirstOrDefault(p =>
					p.PrincipalTableName == principalTableName
					&& p.DependentTableName == tableName
					&& p.DependentPrimaryKeyName == dependentPrimaryKeyName
					&& p.ForeignKeyName == foreignKey.Key.Name && p.DependentPrimaryKeyValue == key);

				var foreignKeyValue = foreignKey.Key.GetValue(row);
				if (foreignKeyValue == null)
				{
					if (existingDependencyMap != null)
					{
						dependencyUpdate = true;
						this.StorageClient.Delete(existingDependencyMap);
					}

					continue;
				}

				// The principal is looked up by every foreign key of this table that points at the
				// same principal table.
				var principalTableRow = GetPrincipalDependencyRow(table, principalTableName, row);
				if (principalTableRow == null)
				{
					if (existingDependencyMap != null)
						this.StorageClient.Delete(existingDependencyMap);

					continue;
				}

				var principalPrimaryKeyValue =
					this.StorageClient.GetTablePrimaryKeyValue(foreignKey.Value.ReferencedTable, principalTableRow);
				var dependencyMap = new DataSyncDependencyMap
				{
					PrincipalPrimaryKeyValue = principalPrimaryKeyValue,
					PrincipalTableName = principalTableName,
					DependentTableName = tableName,
					DependentPrimaryKeyValue = key,
					DependentPrimaryKeyName = dependentPrimaryKeyName,
					ForeignKeyName = foreignKey.Key.Name
				};
				if (existingDependencyMap != null)
					dependencyMap.Id = existingDependencyMap.Id;

				// Uses Equals, which DataSyncDependencyMap overrides to compare values, so an
				// unchanged map is neither rewritten nor counted as a change.
				if (existingDependencyMap != null && Equals(existingDependencyMap, dependencyMap) == false)
				{
					this.StorageClient.Update(dependencyMap);
					dependencyUpdate = true;
					continue;
				}

				if (existingDependencyMap == null)
				{
					this.StorageClient.Insert(dependencyMap);
					dependencyUpdate = true;
				}
			}

			return dependencyUpdate;
		}

		/// <summary>
		/// ANDs together one equality per foreign key that references the principal table, matching
		/// the principal's referenced key column against the dependent's value. Quoting follows the
		/// same Guid and string rule.
		/// </summary>
		private ISynchronizable GetPrincipalDependencyRow(Type dependentTable, string principalTableName,
			ISynchronizable dependentRow)
		{
			var statement = new StringBuilder();
			var foreignKeys = this._referencesMap[dependentTable].Where((x) =>
				StorageClient.GetTableName(x.Value.ReferencedTable) == principalTableName).ToList();
			foreach (var foreignKey in foreignKeys)
			{
				var foreignKeyValue = foreignKey.Key.GetValue(dependentRow);
				var needsQuotes = foreignKeyValue is Guid || foreignKeyValue is string;
				if (statement.Length > 0)
					statement.Append(" AND ");

				statement.Append(
					$"[{this.StorageClient.GetColumnName(principalTableName, foreignKey.Value.ReferencedKey)}] = {(needsQuotes ? $"'{foreignKeyValue?.ToString().Replace("'", "''")}'" : foreignKeyValue)}");
			}

			var row = (ISynchronizable) this.StorageClient.Query(principalTableName, statement.ToString());
			return row;
		}

		/// <summary>
		/// For each row that depends on the given row, deletes it where its key and foreign key
		/// match, deletes the map once no such row remains, and removes the dependent's pending log
		/// entries.
		/// </summary>
		private void DeleteDependencies(Type table, ISynchronizable row)
		{
			var principalPrimaryKeyValue = StorageClient.GetTablePrimaryKeyValue(table, row);
			var principalTableName = StorageClient.GetTableName(table);
			const string deleteStatement = "DELETE FROM {0} WHERE {1} = '{2}' AND {3} = {4}";
			const string checkIfNeedsToExistStatement = "SELECT Count(*) FROM {0} WHERE {1} = '{2}' AND {3} = {4}";
			var dependencies = StorageClient.Query<DataSyncDependencyMap>().Where(p =>
				p.PrincipalTableName == principalTableName && p.PrincipalPrimaryKeyValue == principalPrimaryKeyValue).ToList();
			foreach (var dependency in dependencies)
			{
				var dependentTable = this._dependencyMap[dependency.PrincipalTableName][dependency.DependentTableName];
				var foreignKeys = this._referencesMap[dependentTable].Where((x) => StorageClient.GetTableName(x.Value.ReferencedTable) == dependency.PrincipalTableName).ToList();
				foreach (var foreignKey in foreignKeys)
				{
					var foreignKeyValue = foreignKey.Value.GetValue(row);
					var needsQuotes = foreignKeyValue is Guid || foreignKeyValue is string;
					var deleteStatementForDependencies = string.Format(deleteStatement, dependency.DependentTableName,
						StorageClient.GetColumnName(dependency.DependentTableName, dependency.DependentPrimaryKeyName),
						dependency.DependentPrimaryKeyValue, dependency.ForeignKeyName,
						needsQuotes ? string.Format("'{0}'", foreignKeyValue?.ToString().Replace("'", "''")) : foreignKeyValue);
					StorageClient.Execute(deleteStatementForDependencies);
					var checkIfNeedsToExist = string.Format(checkIfNeedsToExistStatement, dependency.DependentTableName,
						StorageClient.GetColumnName(dependency.DependentTableName, dependency.DependentPrimaryKeyName),
						dependency.DependentPrimaryKeyValue, dependency.ForeignKeyName,
						needsQuotes ? string.Format("'{0}'", foreignKeyValue?.ToString().Replace("'", "''")) : foreignKeyValue);
					var count = StorageClient.ExecuteScalar<int>(checkIfNeedsToExist);
					if (count <= 0)
						StorageClient.Delete(dependency);
				}

				StorageClient.Delete<DataSyncTransactionLog>(p =>
					p.TableName == dependency.DependentTableName && p.Key == dependency.DependentPrimaryKeyValue);
			}
		}

		/// <summary>
		/// Takes tables from the front of the list. A table whose references are all already
		/// ordered, or point to itself, is appended; otherwise it goes back to the end. For
		/// example, [Order, Customer] with Order referencing Customer ends as [Customer, Order].
		/// </summary>
		private void RefreshSyncDependencyOrder()
		{
			var orderedSyncTables = new List<Type>();
			while (_syncedTables.Count > 0)
			{
				var syncedTable = _syncedTables[0];
				_syncedTables.Remove(syncedTable);
				var mapped = MapTable(syncedTable, orderedSyncTables);

				if (mapped)
					orderedSyncTables.Add(syncedTable);
				else
					_syncedTables.Add(syncedTable);
			}

			_syncedTables = orderedSyncTables;
		}

		/// <summary>
		/// Follows dependency maps recursively from the entry's row and collects matching log
		/// entries at every depth. An entry reached by two paths appears twice.
		/// </summary>
		private IList<DataSyncTransactionLog> FindDependentTransactionLogs(DataSyncTransactionLog transactionLogRow, IList<DataSyncTransactionLog> transactionLogData)
		{
			var dependentTransactionLogs = new List<DataSyncTransactionLog>();
			var dependencies = this.StorageClient.Query<DataSyncDependencyMap>().Where((p) => p.PrincipalTableName == transactionLogRow.TableName && p.PrincipalPrimaryKeyValue == transactionLogRow.Key).ToList();
			dependencies.ForEach((dependency) =>
			{
				var dependitureTransactions = transactionLogData.Where((x) => x.TableName == dependency.DependentTableName && x.Key == dependency.DependentPrimaryKeyValue).ToList();
				foreach (var dependentTransactionLog in dependitureTransactions)
				{
					dependentTransactionLogs.Add(dependentTransactionLog);
					dependentTransactionLogs.AddRange(this.FindDependentTransactionLogs(dependentTransactionLog, transactionLogData));
				}
			});
			return dependentTransactionLogs;
		}

		/// <summary>
		/// Records the id column and each reference. Stops at the first reference not yet met, so a
		/// table that is sent back to the queue has its remaining properties mapped on a later
		/// pass. The maps are guarded against duplicates across passes.
		/// </summary>
		private bool MapTable(Type syncedTable, List<Type> orderedSyncTables)
		{
			var allDependenciesAreMet = true;
			var properties = syncedTable.GetRuntimeProperties();
			foreach (var prop in properties)
			{
				// get Id Column
				var column = prop.GetCustomAttribute<ColumnAttribute>();
				if (column != null && column.Name.ToLower() == "id" && !_idColumnsMap.ContainsKey(syncedTable))
				{
					_idColumnsMap.Add(syncedTable, prop);
				}

				var foreignKey = prop.GetCustomAttribute<ReferenceAttribute>();
				if (foreignKey != null)
				{
					MapForeignKey(syncedTable, prop, foreignKey);
					MapDependency(foreignKey.ReferencedTable, syncedTable);

					allDependenciesAreMet &= foreignKey.ReferencedTable == syncedTable ||
					                         orderedSyncTables.Contains(foreignKey.ReferencedTable);
					if (!allDependenciesAreMet)
					{
						// By this point the table being mapped has been taken out of
						// _syncedTables; a reference to itself is counted as met above.
						if (!_syncedTables.Contains(foreignKey.ReferencedTable))
							throw new InvalidOperationException(
								$"The table {foreignKey.ReferencedTable.Name} isn't configured but it referenced by a Foreign Key");

						break;
					}
				}
			}

			return allDependenciesAreMet;
		}

		private void MapForeignKey(Type syncedTable, PropertyInfo property, ReferenceAttribute foreignKey)
		{
			if (this._referencesMap.ContainsKey(syncedTable) == false)
			{
				this._referencesMap.Add(syncedTable, new Dictionary<PropertyInfo, ReferenceAttribute>());
			}

			if (this._referencesMap[syncedTable].ContainsKey(property) == false)
			{
				this._referencesMap[syncedTable].Add(property, foreignKey);
			}
		}

		/// <summary>
		/// Registers the dependent type under the principal and dependent table names; an existing
		/// pair is left unchanged.
		/// </summary>
		private void MapDependency(Type referencedTable, Type syncedTable)
		{
			var principalTableName = StorageClient.GetTableName(referencedTable);
			var dependentTableName = StorageClient.GetTableName(syncedTable);
			if (this._dependencyMap.ContainsKey(principalTableName) == false)
			{
				this._dependencyMap.Add(principalTableName, new Dictionary<string, Type>());
			}

			if (this._dependencyMap[principalTableName].ContainsKey(dependentTableName) == false)
			{
				this._dependencyMap[principalTableName].Add(dependentTableName, syncedTable);
			}
		}

		private void RaiseOnSyncChanged()
		{
			SyncChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Does nothing once _version is set. The table name only chooses the endpoint and the
		/// client filter. NotFound caches "legacy", and the binary manager receives whichever
		/// version is set.
		/// </summary>
		private async Task GetVersionAsync(string tableName)
		{
			if (string.IsNullOrEmpty(_version) == false)
				return;

			try
			{
				var table = StorageClient.GetTableType(tableName);
				HttpClient.InvokeDataSyncFilter(table);
				_version = await HttpClient.SendAsync<string>(HttpMethod.Get, $"sync/{tableName}Sync/library/version", null, true);
				_dataSyncBinaryManager?.SetVersion(_version);
			}
			catch (DataSyncException ex)
			{
				if (ex.Type == DataSyncExceptionType.NotFound)
				{
					_version = "legacy";
					_dataSyncBinaryManager?.SetVersion(_version);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Answers from cache when it can. Otherwise every enum value is reset to false and one
		/// request marks the returned features true, adding any that are not yet in the dictionary.
		/// After NotFound all stay false, and that result is cached.
		/// </summary>
		private async Task<bool> HasFeatureAsync(string backend, string tableName, Features feature)
		{
			if (_features.ContainsKey(backend) == false)
			{
				_features.Add(backend, new Dictionary<Features, bool>());
			}

			if (_features[backend].ContainsKey(feature))
			{
				return _features[backend][feature];
			}

			// Only do 1 HTTP request to discover all avaialble features, this assumes the library version is synced
			// across all tables (good assumption)
			// We could do HttpRequest per feature but the features discovery service would need to cache the result per feature
			// therefore 1 request per feature on the attempt, not good
			_features[backend].Clear();
			foreach (Features value in Enum.GetValues(typeof(Features)))
			{
				_features[backend].Add(value, false);
			}

			try
			{
				// This request is prefixed with the backend base address, which MapBackends ends
				// with a slash.
				var avaialbleFeatures = await this.HttpClient.SendAsync<List<Features>>(HttpMethod.Get,
					$"{backend}sync/{tableName}Sync/library/features", null, true);
				avaialbleFeatures.ForEach((f) =>
				{
					if (_features[backend].ContainsKey(f))
					{
						_features[backend][f] = true;
					}
					else
					{
						_features[backend].Add(f, true);
					}
				});
			}
			catch (DataSyncException ex)
			{
				// This can happen if the sync library hasn't been update to add features feature at all
				// in this case the feature isn't supported
				if (ex.Type != DataSyncExceptionType.NotFound)
					throw;
			}

			if (!_features[backend].ContainsKey(feature))
			{
				_features[backend].Add(feature, false);
			}

			return _features[backend][feature];
		}

		/// <summary>
		/// ORs batch support across backends, so one supporting backend is enough for true.
		/// Uncached backends are queried through their first table's name.
		/// </summary>
		private async Task<bool> GetBatchSupportAsync()
		{
			var result = false;
			var backends = this.GetBackends();
			foreach (var backend in backends.Keys)
			{
				if (_features.ContainsKey(backend) != true ||
				    _features[backend].ContainsKey(Features.SupportsBatchRequests) != true)
				{
					result |= await HasFeatureAsync(backend, StorageClient.GetTableName(backends[backend].First()),
						Features.SupportsBatchRequests);
				}
				else
				{
					result |= _features[backend][Features.SupportsBatchRequests];
				}
			}

			return result;
		}

		/// <summary>
		/// For each configured table, runs the client filter and reads BaseAddress, adding a
		/// trailing slash. Tables that share an address share a backend key.
		/// </summary>
		private Dictionary<Type, string> MapBackends()
		{
			var result = new Dictionary<Type, string>();
			foreach (var type in this._syncedTables)
			{
				if (result.ContainsKey(type))
					continue;

				HttpClient.InvokeDataSyncFilter(type);
				var baseAddress = HttpClient.BaseAddress;
				if (!baseAddress.EndsWith("/"))
					baseAddress += "/";

				result.Add(type, baseAddress);
			}

			return result;
		}

		/// <summary>
		/// Inverts the backend map into base address to table types, in the order the grouping
		/// meets them.
		/// </summary>
		private Dictionary<string, List<Type>> GetBackends()
		{
			return this._syncedTablesBackends.Value.GroupBy(x => x.Value, x => x.Key)
				.ToDictionary(x => x.Key, x => x.ToList());
		}
	}
}
