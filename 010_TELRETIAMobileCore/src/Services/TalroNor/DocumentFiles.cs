/*
 * Opens a document file on the device, reusing a local copy if one is present and otherwise
 * downloading it first. The local copy is named from the file's Name and lowercased Extension. The
 * method returns true only after a file was opened; a null file, no download stream, a failed save
 * or any exception gives false.
 */
using TELRETIA.Dto;
using Common.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using Common.Mobile.Core.Utilities;
using Shiny;
using System.Threading.Tasks;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    [ExcludeFromCodeCoverage]
    public class DocumentFiles : BaseData
    {
        /// <summary>
        /// Resolved from the DI container when the object is built, not per call.
        /// </summary>
        private readonly IDataClient _dataClient = DI.Get<IDataClient>();

        public virtual async Task<bool> Open(EntityMappedDocumentFile file, string application = "")
        {
            if (file == null)
            {
                return false;
            }

            var path = $"/api/DocumentFiles/{file.FileId}/Download/Direct";

            try
            {
                // A null Extension throws here; the catch turns that into false.
                var ext = file.Extension.ToLower();
                var fileName = $"{file.Name}.{ext}";

                var localStorageService = DI.Get<ILocalStorageService>();
                // The local lookup uses only name and extension, not FileId.
                var exists = await localStorageService.FileExistsAsync(fileName);
                if (exists)
                {
                    await localStorageService.OpenFileAsync(fileName);
                    return true;
                }

                var stream = await _dataClient.GetAsync<System.IO.Stream>(path, true);
                if (stream == null)
                {
                    return false;
                }

                // The file is opened only after the save reports success.
                var saved = await localStorageService.SaveFileAsync(fileName, stream);
                if (!saved)
                {
                    return false;
                }

                await localStorageService.OpenFileAsync(fileName);
                return true;
            }
            catch(Exception ex)
            {
                Logger.Log(ex);
                return false;
            }
        }
    }
}
