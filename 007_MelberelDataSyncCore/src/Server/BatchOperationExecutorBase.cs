/*
 * Runs pushed and pulled records of one record type, leaving the real work to the three abstract
 * methods. A push deserializes the envelope into TDto and reads its key from the property whose
 * SQLite Column is named "id". It then copies keys from already pushed dependencies into the
 * reference properties and calls ExecuteAsync. A concurrency error triggers a retry with the
 * server's version. A duplicate key on create becomes success when the record already exists, and
 * exceptions thrown during execution become 500 results.
 */
using System;
using System.Net;
using System.Linq;
using SQLite;
using Newtonsoft.Json;
using System.Reflection;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Melberel.DataSync.Core.Server
{
    /// <summary>
    /// TKey must be exactly the runtime type stored in the id property, because the key is obtained
    /// by an unboxing cast.
    /// </summary>
    public abstract class BatchOperationExecutorBase<TDto, TKey> : IBatchOperationExecutor where TDto : class, ISynchronizable, new() where TKey : struct
    {
        /// <summary>
        /// Performs one create or update; a payload that is a DataSyncError marks a failure.
        /// </summary>
        protected abstract Task<(object data, HttpStatusCode status)> ExecuteAsync(BatchOperationEnvelope envelope, TDto dto, TKey key);
        protected abstract Task<(object data, HttpStatusCode status)> ExecuteAsync(PullOperation operation, IEnumerable<object> dependencies);
        /// <summary>
        /// Looks up a stored record by ReferenceId; a null result leaves the duplicate key error in
        /// place.
        /// </summary>
        protected abstract Task<TDto> GetOneAsync(Guid referenceId);

        public async Task<BatchOperationResult> ExecutePushAsync(BatchOperationEnvelope envelope, IDictionary<Type, ISynchronizable> dependencies)
        {
            var type = envelope.DataType;

            // DataType may be TDto or any subtype of it; any other type is rejected before
            // deserialization.
            if (!typeof(TDto).IsAssignableFrom(type))
            {
                throw new InvalidCastException($"Data type '{type}' cannot be handled as '{typeof(TDto)}'.");
            }

            // Reminder: The Sqlite Column attribute has the name for the primary key. No need to rely on the `Key` (Guid) property.
            var primaryKeyProperty = type.GetProperties().FirstOrDefault(p => p.GetCustomAttributes(true).Any(x =>
            {
                var attribute = x as ColumnAttribute;
                return attribute != null && attribute.Name == "id";
            }));

            // Deserialized as the envelope's runtime type, so properties that exist only on a
            // subtype are filled too.
            var dto = (TDto)JsonConvert.DeserializeObject(envelope.Data, type);

            TKey key = (TKey)primaryKeyProperty.GetValue(dto);

            // Runs before execution, so reference properties already hold the key values of the
            // matching dependency records.
            UpdateReferences(dto, dependencies);

            (object data, HttpStatusCode status) result = (null, HttpStatusCode.OK);

            try
            {
                // Acts as a first-attempt marker, because both recovery branches require it to be
                // NotAcceptable. The concurrency branch overwrites it with the failed status, so a
                // second concurrency error ends the loop unless that status was itself
                // NotAcceptable.
                var previousStatusCode = HttpStatusCode.NotAcceptable;
                var retry = true;

                while (retry)
                {
                    retry = false;

                    result = await ExecuteAsync(envelope, dto, key);

                    if (result.data is DataSyncError &&
                        previousStatusCode == HttpStatusCode.NotAcceptable &&
                        result.data is DataSyncConcurrencyError concurrencyError)
                    {
                        // Takes the version from the first conflicting entry, which must be a
                        // TDto, and sends the same dto again.
                        var serverDto = concurrencyError.Entries.FirstOrDefault() as TDto;
                        dto.Version = serverDto.Version;

                        retry = true;
                        previousStatusCode = result.status;
                    }
                    else if (result.data is DataSyncError &&
                        previousStatusCode == HttpStatusCode.NotAcceptable &&
                        envelope.Operation == DataSyncOperation.Create &&
                        result.data is DataSyncReferenceError referenceError &&
                        (referenceError.Message?.Contains("Violation of PRIMARY KEY") ?? false) &&
                        await GetOneAsync(dto.ReferenceId) is TDto existingDto)
                    {
                        result.data = existingDto;
                        result.status = HttpStatusCode.Created;
                    }
                }
            }
            catch (Exception exception)
            {
                result.status = HttpStatusCode.InternalServerError;
                result.data = exception;
            }

            return BatchOperationResult.Create(envelope, result.status, result.data);
        }

        /// <summary>
        /// Calls the pull ExecuteAsync and wraps its payload; any exception becomes a 500 result
        /// that carries the exception.
        /// </summary>
        public async Task<BatchOperationResult> ExecutePullAsync(PullOperation operation, IEnumerable<object> dependencies) 
        {
            (object data, HttpStatusCode status) result = (null, HttpStatusCode.OK);

            try
            {
                var retry = true;

                while (retry)
                {
                    retry = false;

                    result = await ExecuteAsync(operation, dependencies);
                }
            }
            catch (Exception exception) {
                result.status = HttpStatusCode.InternalServerError;
                result.data = exception;
            }

            return BatchOperationResult.Create(operation, result.status, result.data);
        }

        /// <summary>
        /// Scans only TDto's own public properties, not ones added by a subtype. Each property
        /// marked with ReferenceAttribute and already non-null gets the referenced key from the
        /// dependency of the referenced type. A property whose referenced type has no entry keeps
        /// its value.
        /// </summary>
        private void UpdateReferences(TDto dto, IDictionary<Type, ISynchronizable> dependencies)
        {
            var properties = typeof(TDto).GetProperties().ToList();

            foreach (var property in properties)
            {
                if (property.GetCustomAttributes(typeof(ReferenceAttribute), true).FirstOrDefault() is ReferenceAttribute reference && property.GetValue(dto) != null)
                {
                    if (dependencies.ContainsKey(reference.ReferencedTable))
                    {
                        var syncDependency = dependencies[reference.ReferencedTable];
                        var referencedKey = reference.ReferencedTable.GetProperty(reference.ReferencedKey);

                        // Convert the key to a string when the property expects one
                        if (property.PropertyType == typeof(string) && referencedKey.PropertyType != typeof(string))
                        {
                            property.SetValue(dto, referencedKey.GetValue(syncDependency)?.ToString());
                        }
                        else
                        {
                            property.SetValue(dto, referencedKey.GetValue(syncDependency));
                        }
                    }
                }
            }
        }
    }
}
