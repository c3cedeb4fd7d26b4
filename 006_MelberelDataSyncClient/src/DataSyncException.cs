/*
 * Carries a DataSync error as an exception, holding its kind, its details and, for server errors,
 * the manager and table type needed to resolve it. Instances come only from the Create overloads,
 * which set Type from the kind of error given; the generic overload picks one by runtime type.
 * EntriesAsISynchronizables turns the affected entries into objects of the table type. The
 * resolution methods pass those entries back through the manager, acting only for a concurrency or
 * a validation error.
 */
using Newtonsoft.Json.Linq;
using Melberel.DataSync.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Melberel.DataSync.Client
{
    /// <summary>
    /// Represents an exception that can occur during a DataSync run
    /// </summary>
    [Serializable]
    public class DataSyncException : Exception
    {
        /// <summary>
        /// The type of the error characterizing this exception
        /// </summary>
        public DataSyncExceptionType Type { get; private set; }

        /// <summary>
        /// Specific details about the error. This object will be either a SyncValidationError, SyncConcurrencyError, SyncUnexpectedError or any other exception
        /// </summary>
        public Object Details { get; private set; }

        /// <summary>
        /// By default, the local IdentificationValue property configured for the type, follows:
        /// 1. Whatever attribute on your local model marked with IdentificationAttribute
        /// 2. Using DataSyncyConfiguration.RegisterTypeIdentification(Type, PropertyName)
        /// 3. In either 1 or 2 was not available, the server IdentificationAttribute marked property will be used instead
        /// 4. Or if no IdentificationAtrribute can be found on your model, the first numeric primary key
        /// </summary>
        public string ObjectFriendlyIdentification { get; internal set; }

        /// <summary>
        /// Needed by [Serializable]; only the base Exception state is read from info.
        /// </summary>
        protected DataSyncException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Private, so callers must go through the Create overloads.
        /// </summary>
        DataSyncException(string message) : base(message)
        {
        }

        DataSyncException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Set only by the overloads that take a manager and table type, and used by the entry and
        /// resolution methods.
        /// </summary>
        private IDataSyncManager _dataSyncManager;
        private Type _tableType;

        public static DataSyncException Create(IDataSyncManager manager, Type tableType, DataSyncConcurrencyError concurrencyError)
        {
            return new DataSyncException(concurrencyError.Message)
            {
                Type = DataSyncExceptionType.Concurrency,
                Details = concurrencyError,
                _dataSyncManager = manager,
                _tableType = tableType
            };
        }

        public static DataSyncException Create(IDataSyncManager manager, Type tableType, DataSyncError unexpectedError)
        {
            return new DataSyncException(unexpectedError.Message)
            {
                Type = DataSyncExceptionType.Unexpected,
                Details = unexpectedError,
                _dataSyncManager = manager,
                _tableType = tableType
            };
        }

        public static DataSyncException Create(IDataSyncManager manager, Type tableType, DataSyncValidationError validationError)
        {
            return new DataSyncException(validationError.Message)
            {
                Type = DataSyncExceptionType.Validation,
                Details = validationError,
                _dataSyncManager = manager,
                _tableType = tableType
            };
        }

        public static DataSyncException Create(IDataSyncManager manager, Type tableType, DataSyncReferenceError referenceError)
        {
            return new DataSyncException(referenceError.Message)
            {
                Type = DataSyncExceptionType.Reference,
                Details = referenceError,
                _dataSyncManager = manager,
                _tableType = tableType
            };
        }

        /// <summary>
        /// The inner exception also becomes Details, and no manager or table type is set.
        /// </summary>
        public static DataSyncException Create(String message, Exception innerException, DataSyncExceptionType type)
        {
            return new DataSyncException(message, innerException)
            {
                Type = type,
                Details = innerException
            };
        }

        public static DataSyncException Create(String message, DataSyncExceptionType type)
        {
            return new DataSyncException(message)
            {
                Type = type
            };
        }

        /// <summary>
        /// Specific subclasses are tested first, and any other non-null DataSyncError becomes
        /// Unexpected. A null argument throws NotSupportedException.
        /// </summary>
        public static DataSyncException Create<T>(IDataSyncManager manager, Type tableType, T syncError)
            where T : DataSyncError
        {
            if (syncError is DataSyncValidationError)
            {
                return Create(manager, tableType, syncError as DataSyncValidationError);
            }
            if (syncError is DataSyncConcurrencyError)
            {
                return Create(manager, tableType, syncError as DataSyncConcurrencyError);
            }
            if (syncError is DataSyncReferenceError)
            {
                return Create(manager, tableType, syncError as DataSyncReferenceError);
            }
            if (syncError != null)
            {
                // The cast binds this call to the non-generic DataSyncError overload; without it
                // the call would resolve to this generic method again.
                return Create(manager, tableType, (DataSyncError)syncError);
            }
            throw new NotSupportedException("This method is expecting one of these three types: SyncValidationError, SyncConcurrencyError, SyncReferenceError");
        }

        /// <summary>
        /// Concurrency entries are JObjects themselves, while validation entries wrap theirs in
        /// Entry; both are converted to _tableType. Every other type yields an empty list.
        /// </summary>
        public List<ISynchronizable> EntriesAsISynchronizables()
        {
            switch(Type)
            {
                case DataSyncExceptionType.Concurrency:
                    return ((DataSyncConcurrencyError)Details).Entries.Select(x => (JObject)x).Select(x => x.ToObject(_tableType)).Cast<ISynchronizable>().ToList();
                case DataSyncExceptionType.Validation:
                    return ((DataSyncValidationError)Details).Entries.Select(x => (JObject)x.Entry).Select(x => x.ToObject(_tableType)).Cast<ISynchronizable>().ToList();
            }
            return new List<ISynchronizable>();
        }

        /// <summary>
        /// Acts only for a concurrency error, runs synchronously, and returns a task that has
        /// already completed.
        /// </summary>
        public Task OverwriteServerChangesAsync()
        {
            switch (Type)
            {
                case DataSyncExceptionType.Concurrency:
                    foreach (var entry in EntriesAsISynchronizables())
                        _dataSyncManager.OverwriteServerChanges(_tableType, entry);
                    break;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Acts only for a concurrency error, and for each entry awaits UpdateAsync and then
        /// RollbackUpdateAsync, in that order.
        /// </summary>
        public async Task CancelAndUpdateLocalAsync()
        {
            switch (Type)
            {
                case DataSyncExceptionType.Concurrency:
                    foreach (var dto in EntriesAsISynchronizables())
                    {
                        await _dataSyncManager.UpdateAsync(_tableType, dto);
                        await _dataSyncManager.RollbackUpdateAsync(_tableType, dto);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs the same UpdateAsync then RollbackUpdateAsync sequence as
        /// CancelAndUpdateLocalAsync, but only for a validation error.
        /// </summary>
        public async Task DiscardLocalAsync()
        {
            switch (Type)
            {
                case DataSyncExceptionType.Validation:
                    foreach (var dto in EntriesAsISynchronizables())
                    {
                        await _dataSyncManager.UpdateAsync(_tableType, dto);
                        await _dataSyncManager.RollbackUpdateAsync(_tableType, dto);
                    }
                    break;
            }
        }
    }
}
