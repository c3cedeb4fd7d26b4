/*
 * Exception that carries an HTTP status and a DataSyncError, using the error's message as the
 * exception message. Binary serialization stores the status as an int and the error as JSON text
 * under fixed keys. The protected constructor reads both back under those same keys, so the names
 * in GetObjectData and in the constructor must stay identical.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Newtonsoft.Json;

namespace Melberel.DataSync.Core
{
    [Serializable]
    public class DataSyncHttpException : Exception
    {
        public HttpStatusCode StatusCode { get; }
        public DataSyncError Error { get; }

        /// <summary>
        /// The base call reads error.Message, so error must not be null.
        /// </summary>
        public DataSyncHttpException(HttpStatusCode statusCode, DataSyncError error, Exception innerException = null) 
            : base(error.Message, innerException)
        {
            StatusCode = statusCode;
            Error = error;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        protected DataSyncHttpException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            StatusCode = (HttpStatusCode)info.GetInt32("StatusCode");
            // The error is read back as the base DataSyncError type, so fields that exist only on
            // a subclass, such as Entries, are not restored.
            Error = JsonConvert.DeserializeObject<DataSyncError>(info.GetString("Error")); ;
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue("StatusCode", (int)StatusCode);
            // The error is stored as a JSON string, so the serialization info needs only a plain
            // string value, whatever subclass the error is.
            info.AddValue("Error", JsonConvert.SerializeObject(Error), typeof(string));
            base.GetObjectData(info, context);
        }
    }
}
