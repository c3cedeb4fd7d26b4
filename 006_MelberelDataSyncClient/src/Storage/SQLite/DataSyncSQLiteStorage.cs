using Melberel.DataSync.Client.Extensions;
using Melberel.DataSync.Client.Internal;
using Melberel.DataSync.Core;
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;

namespace Melberel.DataSync.Client.Storage.SQLite
{
    /// <summary>
    /// Local SQLite implementation of IDataSyncStorage. Writes take the shared write lock only when
    /// a caller passes useLock, so every writer that shares the lock must opt in for it to
    /// serialize anything.
    /// </summary>
    public class DataSyncSQLiteStorage : IDataSyncStorage
    {
        private readonly SQLiteConnection _sqliteConnection;
        private readonly object _writeLock;

        /// <summary>
        /// Lets several storages or managers share one lock object so their locked writes exclude
        /// each other. The chained constructor runs first and creates the system tables before the
        /// shared lock replaces the private one.
        /// </summary>
        public DataSyncSQLiteStorage(SQLiteConnection sqliteConnection, ref object writeLock) : this(sqliteConnection)
        {
            _writeLock = writeLock;
        }

        public DataSyncSQLiteStorage(SQLiteConnection sqliteConnection)
        {
            _sqliteConnection = sqliteConnection;
            _writeLock = new object();

            SetupSystemTables();
        }

        #region Storage Configuration Methods

        /// <summary>
        /// DataSyncTableControl is migrated before any other table is touched. The other system
        /// tables are only created if missing, so columns added to their models later are not
        /// migrated here.
        /// </summary>
        public void SetupSystemTables()
        {
            EnsureTableIsMigrated<DataSyncTableControl>(CreateFlags.AllImplicit); // *** USED BEFORE ANY MIGRATIONS OR OPERATIONS IN SYSTEM ***

            _sqliteConnection.CreateTable<DataSyncTransactionLog>(CreateFlags.AllImplicit | CreateFlags.AutoIncPK);
            _sqliteConnection.CreateTable<DataSyncDependencyMap>(CreateFlags.AllImplicit | CreateFlags.AutoIncPK);
            _sqliteConnection.CreateTable<DataSyncBinaryUpload>(CreateFlags.AllImplicit | CreateFlags.AutoIncPK);
            _sqliteConnection.CreateTable<DataSyncBinaryChanges>(CreateFlags.AllImplicit | CreateFlags.AutoIncPK);
        }

        /// <summary>
        /// Clears all system tables exclusively and prepares database for full sync.
        /// Must be executed with caution.
        /// </summary>
        public void ClearSystemTables()
        {
            _sqliteConnection.DeleteAll<DataSyncTableControl>();
            _sqliteConnection.DeleteAll<DataSyncTransactionLog>();
            _sqliteConnection.DeleteAll<DataSyncDependencyMap>();
            _sqliteConnection.DeleteAll<DataSyncBinaryChanges>();
            _sqliteConnection.DeleteAll<DataSyncBinaryUpload>();
        }

        /// <summary>
        /// Checks if SQLite Model has a Primary Key
        /// </summary>
        /// <typeparam name="TTable"></typeparam>
        /// <returns></returns>
        public bool HasPk<TTable>() where TTable : ISynchronizable
        {
            // The mapping from the connection is used when available. The attribute scan is only
            // reached if GetMapping returns null.
            var sqliteTable = _sqliteConnection.GetMapping(typeof(TTable));

            if (sqliteTable != null)
                return sqliteTable.PK != null;

            return typeof(TTable).GetProperties().SelectMany(x => x.GetCustomAttributes(typeof(PrimaryKeyAttribute), true)).Any();
        }

        /// <summary>
        /// Create a table when doesn't exists
        /// </summary>
        /// <typeparam name="TTable"></typeparam>
        public void CreateTable<TTable>() where TTable : ISynchronizable
        {
            Retry(() =>
            {
                _sqliteConnection.CreateTable<TTable>();
            });
        }

        /// <summary>
        /// Drops a table
        /// </summary>
        /// <typeparam name="TTable"></typeparam>
        public void DropTable<TTable>() where TTable : ISynchronizable
        {
            // If dropping still fails after the retries, the rows are deleted instead, so the
            // table is left empty but its schema stays.
            try
            {
                Retry(() =>
                {
                    _sqliteConnection.DropTable<TTable>();
                });
            }
            catch (Exception)
            {
                _sqliteConnection.DeleteAll<TTable>();
            }
        }

        /// <summary>
        /// Gets the Table name from a Type
        /// </summary>
        /// <param name="table"></param>
        public string GetTableName(Type table)
        {
            var sqliteTable = _sqliteConnection.GetMapping(table);
            return sqliteTable.TableName;
        }

        /// <summary>
        /// Gets the table Type given its name
        /// </summary>
        /// <param name="tableName"></param>
        public Type GetTableType(string tableName)
        {
            // Throws InvalidOperationException when no mapping with that name has been registered
            // on this connection.
            return _sqliteConnection.TableMappings.First(x => x.TableName == tableName).MappedType;
        }

        /// <summary>
        /// Gets the column name in database from a property of a actual Model on code
        /// </summary>
        /// <param name="table"></param>
        /// <param name="propertyName"></param>
        public string GetColumnName(Type table, string propertyName)
        {
            var sqliteTable = _sqliteConnection.GetMapping(table);
            return sqliteTable.FindColumnWithPropertyName(propertyName).Name;
        }

        public string GetColumnName(string tableName, string propertyName)
        {
            // FirstOrDefault yields null for an unknown name, so the next line throws
            // NullReferenceException, not a lookup error.
            var sqliteTable = _sqliteConnection.TableMappings.FirstOrDefault(x => x.TableName == tableName);
            return sqliteTable.FindColumnWithPropertyName(propertyName).Name;
        }

        /// <summary>
        /// Gets the Primary Key field name from a Table Model using its Type
        /// </summary>
        /// <param name="table"></param>
        public string GetTablePrimaryKeyName(Type table)
        {
            var sqliteTable = _sqliteConnection.GetMapping(table);
            return sqliteTable.PK.Name;
        }

        /// <summary>
        /// Gets the Primary Key field name from a Table Model using its Name
        /// </summary>
        /// <param name="tableName"></param>
        public string GetTablePrimaryKeyName(string tableName)
        {
            var sqliteTable = _sqliteConnection.TableMappings.FirstOrDefault(p => p.TableName == tableName);
            return sqliteTable.PK.Name;
        }

        /// <summary>
        /// Gets the Primary Key value from a Table Model using its Name
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="row"></param>
        public Guid GetTablePrimaryKeyName(string tableName, ISynchronizable row)
        {
            var sqliteTable = _sqliteConnection.TableMappings.FirstOrDefault(p => p.TableName == tableName);
            return (Guid)sqliteTable.PK.GetValue(row);
        }

        /// <summary>
        /// Gets the Primary Key value from a Table Model using its Type
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public Guid GetTablePrimaryKeyValue(Type table, ISynchronizable row)
        {
            var sqliteTable = _sqliteConnection.GetMapping(table);
            return (Guid)sqliteTable.PK.GetValue(row);
        }
        #endregion Storage Configuration Methods

        #region Storage Query Methods

        /// <summary>
        /// Returns a query for the table Type (Returned Enumerable must be iterated, items are not loaded into memory)
        /// </summary>
        /// <typeparam name="TTable"></typeparam>
        public IEnumerable<TTable> Query<TTable>() where TTable : class, new()
        {
            return _sqliteConnection.Table<TTable>();
        }

        /// <summary>
        /// Returns the first row of a table matching a condition written on SQLite Syntax
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public object Query(string tableName, string condition)
        {
            // Single requires exactly one registered mapping with this name. The table name and
            // condition are concatenated into SQL as they are, so callers must pass trusted SQL
            // fragments.
            var sqliteTable = _sqliteConnection.TableMappings.Single(p => p.TableName == tableName);
            var query = "SELECT * FROM " + tableName + " WHERE " + condition;

            // Returns only the first row, or null when no row matches.
            return ((List<object>)_sqliteConnection.Query(sqliteTable, query))
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns all rows of the table name
        /// </summary>
        /// <param name="tableName"></param>
        public IEnumerable<TTable> Query<TTable>(string tableName) where TTable : class
        {
            var sqliteTable = _sqliteConnection.TableMappings.Single(p => p.TableName == tableName);
            var query = "SELECT * FROM " + tableName;

            // Cast is deferred, so a type mismatch only surfaces when the result is enumerated.
            return _sqliteConnection.Query(sqliteTable, query).Cast<TTable>();
        }

        /// <summary>
        /// Returns the rows of a custom Query written on SQLite Syntax.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="args"></param>
        public IEnumerable<object> Query(string tableName, string query, params object[] args)
        {
            var sqliteTable = _sqliteConnection.TableMappings.Single(p => p.TableName == tableName);
            return _sqliteConnection.Query(sqliteTable, query, args);
        }

        /// <summary>
        /// Returns object of a table based on Primary Key
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="id"></param>
        public object QueryById(string tableName, object id)
        {
            var sqliteTable = _sqliteConnection.TableMappings.Single(p => p.TableName == tableName);
            // Uses the mapping's own primary key SELECT, so id must match the key column type.
            return ((List<object>)_sqliteConnection.Query(sqliteTable, sqliteTable.GetByPrimaryKeySql, id))
                .FirstOrDefault();
        }

        #endregion Storage Query Methods

        #region Storage Transactional Methods
        public void Insert(object row) => Insert(row, false);
        public void Insert(object row, bool useLock)
        {
            if (useLock)
                lock (_writeLock)
                    _sqliteConnection.Insert(row);
            else
                _sqliteConnection.Insert(row);
        }
        public void Update(object row) => Update(row, false);
        public void Update(object row, bool useLock)
        {
            if (useLock)
                lock (_writeLock)
                    _sqliteConnection.Update(row);
            else
                _sqliteConnection.Update(row);
        }

        public void Delete<TTable>(Expression<Func<TTable, bool>> expression) where TTable : class, new()
        {
            // A null expression deletes every row of the table.
            if (expression == null)
                _sqliteConnection.DeleteAll<TTable>();
            else
                _sqliteConnection.Table<TTable>().Delete(expression);
        }
        public void Delete(object row) => _sqliteConnection.Delete(row);
        public void DeleteAll<TTable>() where TTable : class => _sqliteConnection.DeleteAll<TTable>();
        public void Execute(string command) => _sqliteConnection.Execute(command);
        public TResult ExecuteScalar<TResult>(string command, params object[] parameters)
        {
            return _sqliteConnection.ExecuteScalar<TResult>(command, parameters);
        }

        public void InsertOrReplaceAll(IEnumerable<object> rows) => InsertOrReplaceAll(rows, false);

        /// <summary>
        /// With useLock the whole batch runs inside the write lock. Each batch is written in its
        /// own SQLite transaction, either all rows or none.
        /// </summary>
        public void InsertOrReplaceAll(IEnumerable<object> rows, bool useLock)
        {
            if (useLock)
                lock (_writeLock)
                    _sqliteConnection.InsertOrReplaceAll(rows);
            else
                _sqliteConnection.InsertOrReplaceAll(rows);
        }

        #endregion Storage Transactional Methods

        #region Private Methods
        /// <summary>
        /// Runs the action up to maxRetries times in total, waiting with a linear backoff of
        /// tries*10 ms. With the default 5 tries the waits are 10, 20, 30 and 40 ms, 100 ms in all,
        /// and the last exception is rethrown. The waits block the calling thread.
        /// </summary>
        private void Retry(Action action, int maxRetries = 5)
        {
            int tries = 0;
            while (true)
            {
                try
                {
                    tries++;

                    action?.Invoke();
                    break;
                }
                catch (Exception)
                {
                    if (tries >= maxRetries)
                    {
                        throw;
                    }

                    Task.Delay(tries * 10).Wait();
                }
            }
        }

        /// <summary>
        /// Rebuilds the table when its column names differ from the model: it copies the rows,
        /// drops the table, recreates it and reinserts the rows. Only column names are compared; a
        /// changed type or constraint alone does not trigger a rebuild.
        /// </summary>
        private void EnsureTableIsMigrated<TTable>(CreateFlags createFlags = CreateFlags.None) where TTable : class, new()
        {
            // The SQL table name comes from [Table] when present, otherwise from the class name,
            // matching how SQLite-net names tables.
            var tableName = typeof(TTable).Name;

            if (typeof(TTable).GetCustomAttributes().OfType<TableAttribute>().FirstOrDefault() != null)
                tableName = typeof(TTable).GetCustomAttributes().OfType<TableAttribute>().FirstOrDefault().Name;

            // An empty result means the table does not exist yet.
            var currentTableInfo = _sqliteConnection.GetTableInfo(tableName);

            if (currentTableInfo == null || currentTableInfo.Count == 0)
            {
                // Table Doesn't Exists, create
                _sqliteConnection.CreateTable<TTable>(createFlags);
                return;
            }

            // Table Exists, check if it needs to be refreshed
            var model = _sqliteConnection.GetMapping<TTable>();

            // Don't Need to refresh
            if (model.Columns.Count() == currentTableInfo.Count && model.Columns.All(x => currentTableInfo.Any(y => y.Name == x.Name)))
                return;

            // Need to Refresh
            var result = _sqliteConnection.Query<TTable>($"SELECT * FROM [{tableName}]");
            _sqliteConnection.DropTable<TTable>();

            _sqliteConnection.CreateTable<TTable>(createFlags);

            if (result?.Count > 0)
            {
                try
                {
                    // If reinserting fails, the error is only logged and the rows already read are
                    // lost, because the old table was dropped before the insert.
                    _sqliteConnection.InsertAll(result, true);
                }
                catch (Exception ex)
                {
                    DataSyncLogger.Log(ex.Message);
                }
            }
        }
        #endregion Private Methods
    }
}
