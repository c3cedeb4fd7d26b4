/*
 * Holds one binary upload record, stamped with local time when it is built. Custom headers are
 * stored as a JSON string. The two ConvertCustomHeaders overloads convert between a string-keyed
 * dictionary and that JSON, and the instance get and set methods apply them to CustomHeaders.
 * BackgroundUploadService uses the string overload to rebuild request headers.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Melberel.DataSync.Client
{
    internal sealed class DataSyncBinaryUpload : IDataSyncBinaryUpload
    {
        public DataSyncBinaryUpload() => RecordDate = DateTime.Now;

        public int Id { get; set; }
        public string TableName { get; set; }
        public Guid Key { get; set; }
        public string CustomHeaders { get; set; }
        public string Url { get; set; }
        public DateTime RecordDate { get; set; }
        public string LastError { get; set; }
        public int Retries { get; set; }
        public bool InProgress { get; set; }
        public string UploadKey { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public string Data { get; set; }
        public string FormerFilename { get; set; }
        public bool HideUploadNotification { get; set; }
        public string Dto { get; set; }
        public string DtoType { get; set; }
        public string Title { get; set; }

        public IReadOnlyDictionary<string, string> GetCustomHeaders()
        {
            return ConvertCustomHeaders(CustomHeaders);
        }

        public void SetCustomHeaders(IReadOnlyDictionary<string, string> customHeaders)
        {
            CustomHeaders = ConvertCustomHeaders(customHeaders);
        }

        public static string ConvertCustomHeaders(IReadOnlyDictionary<string, string> customHeaders)
        {
            // A null or empty dictionary is stored as null rather than "{}", and both read back as
            // an empty dictionary.
            if (customHeaders != null && customHeaders.Count > 0)
                return JsonConvert.SerializeObject(customHeaders);

            return null;
        }

        public static IReadOnlyDictionary<string, string> ConvertCustomHeaders(string customHeaders)
        {
            // Null, empty or whitespace input returns a new empty dictionary rather than null; for
            // example, {"X-Key":"a"} yields one entry.
            if (!string.IsNullOrWhiteSpace(customHeaders))
                return JsonConvert.DeserializeObject<Dictionary<string, string>>(customHeaders);

            return new Dictionary<string, string>();
        }
    }
}
