/*
 * Declares the local store behind sync: creating and dropping tables, mapping between types, table
 * names, column names and primary keys, and inserting, updating, deleting and querying rows.
 * Insert, update and replace-all each have an overload with a useLock flag. Untyped queries and
 * raw commands are addressed by table name or command text.
 */
using Melberel.DataSync.Core;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Melberel.DataSync.Client
{
    public interface IDataSyncStorage
    {
        void ClearSystemTables();

        void SetupSystemTables();

        bool HasPk<TTable>() where TTable : ISynchronizable;

        void CreateTable<TTable>() where TTable : ISynchronizable;

        void DropTable<TTable>() where TTable : ISynchronizable;

        string GetTableName(Type table);

        Type GetTableType(string tableName);

        string GetColumnName(Type table, string propertyName);

        string GetColumnName(string tableName, string propertyName);

        string GetTablePrimaryKeyName(Type table);

        string GetTablePrimaryKeyName(string tableName);

        Guid GetTablePrimaryKeyName(string tableName, ISynchronizable row);

        Guid GetTablePrimaryKeyValue(Type table,  ISynchronizable row);

        void Insert(object row);

        void Insert(object row, bool useLock);

        /// <summary>
        /// Rows are typed as object, so the signature accepts rows of different tables in one call.
        /// </summary>
        void InsertOrReplaceAll(IEnumerable<object> rows);

        void InsertOrReplaceAll(IEnumerable<object> rows, bool useLock);

        void Update(object row);

        void Update(object row, bool useLock);

        void Delete<TTable>(Expression<Func<TTable, bool>> expression) where TTable : class, new();

        void Delete(object row);

        void DeleteAll<TTable>() where TTable : class;

        object QueryById(string tableName, object id);

        object Query(string tableName, string condition);

        IEnumerable<TTable> Query<TTable>() where TTable : class, new();

        IEnumerable<TTable> Query<TTable>(string tableName) where TTable : class;

        /// <summary>
        /// The query text comes with params arguments, as does ExecuteScalar, while Execute takes
        /// only a command string.
        /// </summary>
        IEnumerable<object> Query(string tableName, string query, params object[] args);

        void Execute(string command);

        TResult ExecuteScalar<TResult>(string command, params object[] parameters);
    }
}
