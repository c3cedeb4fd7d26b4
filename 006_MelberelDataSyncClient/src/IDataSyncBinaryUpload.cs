using System;
using System.Collections.Generic;

namespace Melberel.DataSync.Client
{
    /// <summary>
    /// One item in the binary upload queue, holding its credentials, its target and its base64
    /// data.
    /// </summary>
    public interface IDataSyncBinaryUpload
    {
        /// <summary>
        /// Get the custom headers for any http request during upload
        /// </summary>
        string CustomHeaders { get; }

        /// <summary>
        /// Get the unique identifier for this item
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Get if this item is in progress
        /// </summary>
        bool InProgress { get; set; }

        /// <summary>
        /// Get the base reference key
        /// </summary>
        Guid Key { get; }

        /// <summary>
        /// Get the last upload error (if any)
        /// </summary>
        string LastError { get; set; }

        /// <summary>
        /// Get the date & time this item was created
        /// </summary>
        DateTime RecordDate { get; }

        /// <summary>
        /// Get the number of retries. Must be incremented :) !
        /// </summary>
        int Retries { get; set; }

        /// <summary>
        /// Get the SyncTable from where this upload item came
        /// </summary>
        string TableName { get; }

        /// <summary>
        /// Get or set the upload key from the Cloud server
        /// </summary>
        string UploadKey { get; set; }

        /// <summary>
        /// Get the url where the upload will be made
        /// </summary>
        string Url { get; }

        /// <summary>
        /// Get the username for any http request during upload
        /// </summary>
        string Username { get; }

        /// <summary>
        /// Get the password for any http request during upload
        /// </summary>
        string Password { get; }

        /// <summary>
        /// Get the CrossToken for any http request during upload
        /// </summary>
        string Token { get; }

        /// <summary>
        /// Get the Refresh Token for any http request during upload
        /// </summary>
        string RefreshToken { get; }

        /// <summary>
        /// Get the raw data to be uploaded always as base64
        /// </summary>
        string Data { get; }

        /// <summary>
        /// Get the FormerFilename
        /// </summary>
        string FormerFilename { get; }

        /// <summary>
        /// When true, BinaryLazyUpload does not clear the binary's Data while its row is being
        /// synced.
        /// </summary>
        bool HideUploadNotification { get; }
        string Dto { get; }
        string DtoType { get; }
        string Title { get; }

        IReadOnlyDictionary<string, string> GetCustomHeaders();
        void SetCustomHeaders(IReadOnlyDictionary<string, string> customHeaders);
    }
}
