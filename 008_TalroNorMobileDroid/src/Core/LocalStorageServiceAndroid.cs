/*
 * Saves, checks and opens files in the app's external Downloads folder. SaveFileAsync and
 * GetFilePath build the same path from that folder and the file name, so a file saved by name can
 * be found and opened by that name. OpenFileAsync resolves the path and gets a content URI from
 * the package's FileProvider. It maps the extension to a MIME type and starts a chooser so the
 * user picks a viewer. Save and path errors are logged and become false or an empty path, while
 * open errors come back through the returned task.
 */
namespace TalroNor.Mobile.Droid.Core
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class LocalStorageServiceAndroid : Common.Mobile.Core.Interfaces.ILocalStorageService
    {
        /// <summary>
        /// Returns true once the whole stream has been copied, and false if the folder can't be
        /// resolved or the write fails. An existing file is overwritten, since append is false.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> SaveFileAsync(string filename, System.IO.Stream content)
        {
            var result = false;

            try
            {
                var Path = System.IO.Path.Combine(Android.App.Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryDownloads).Path, filename);

                // An encoding without preamble: a byte order mark would be written at dispose,
                // after the copied bytes.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(Path, false, new System.Text.UTF8Encoding(false), 4096))
                {
                    // Copies the raw stream through BaseStream, so the bytes are written unchanged.
                    await content.CopyToAsync(sw.BaseStream, 4096);
                }

               result = true;
            }
            catch(System.Exception ex)
            {
                Common.Mobile.Core.Utilities.Logger.Log(ex);
            }

            return result;
        }

        public System.Threading.Tasks.Task<bool> FileExistsAsync(string filename)
        {
            // With existing set to true, GetFilePath returns empty unless the file is present, so
            // this reports true only for a file in the Downloads folder.
            return System.Threading.Tasks.Task.FromResult(!string.IsNullOrWhiteSpace(GetFilePath(filename,true)));
        }

        public async System.Threading.Tasks.Task OpenFileAsync(string filename)
        {
            // The path is built without the existence check; a missing file is reported by
            // OpenDocument.
            var FilePath = GetFilePath(filename);
            await OpenDocument(FilePath);
        }

        private async System.Threading.Tasks.Task<bool> OpenDocument(string filePath)
        {
            // The completion source carries either the result or the exception back to the
            // awaiting caller.
            var tcs = new System.Threading.Tasks.TaskCompletionSource<bool>();
            if (!System.IO.File.Exists(filePath))
            {
                var fileNotFoundException =
                    new System.IO.FileNotFoundException("File to open not found", filePath);
                // The exception is set first, so the awaited task throws FileNotFoundException;
                // the TrySetResult that follows returns false and changes nothing.
                tcs.TrySetException(fileNotFoundException);
                tcs.TrySetResult(false);
            }
            else
            {
                try
                {

                    var intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
                    intent.SetFlags(Android.Content.ActivityFlags.NewTask);  
                    var file = new Java.IO.File(filePath);
                    string extension = System.IO.Path.GetExtension(filePath);
                    Android.Net.Uri uri = GetUriFileProvider(file);
                    if (uri != null)
                    {
                        // SetFlags replaces the earlier value, so NewTask is repeated;
                        // GrantReadUriPermission lets the chosen viewer read the FileProvider uri.
                        intent.SetFlags(Android.Content.ActivityFlags.NewTask | Android.Content.ActivityFlags.GrantReadUriPermission);
                    }
                    else
                    {
                        // GetUriSimple only builds a uri below Lollipop; on newer versions a
                        // failed FileProvider lookup leaves uri null.
                        uri = GetUriSimple(file);
                    }

                    string mimeType = "application/*";
                    switch (extension)
                    {
                        case ".doc":
                        case ".docx":
                            mimeType = "application/msword";
                            break; ;
                        case ".xls":
                        case ".xlsx":
                            mimeType = "application/vnd.ms-excel";
                            break; // spreadsheet extension
                        case ".ppt":
                        case ".pptx":
                            mimeType = "application/vnd.ms-powerpoint";
                            break; // powerpoint extension
                        case ".mp3":
                            mimeType = "audio/mpeg";
                            break; // audio extension
                        case ".aac":
                            mimeType = "audio/aac";
                            break; // audio extension 
                        case ".wav":
                            mimeType = "audio/wav";
                            break; // audio extension 
                        case ".ogg":
                            mimeType = "audio/ogg";
                            break; // audio extension 
                        case ".mid":
                            mimeType = "audio/midi";
                            break; // audio extension 
                        case ".midi":
                            mimeType = "audio/midi";
                            break; // audio extension
                        case ".wma":
                            mimeType = "audio/x-ms-wma";
                            break; // audio extension 
                        case ".mp4":
                            mimeType = "video/mp4";
                            break; // video extension
                        case ".avi":
                            mimeType = "video/x-msvideo";
                            break; // video extension
                        case ".wmv":
                            mimeType = "video/x-ms-wmv";
                            break; // video extension  
                        case ".png":
                            mimeType = "image/png";
                            break; // image extension
                        case ".jpg":
                        case ".jpe":
                        case ".jpeg":
                            mimeType = "image/jpeg";
                            break; // image extension
                        case ".gif":
                            mimeType = "image/gif";
                            break; // image extension
                        case ".xml":
                            mimeType = "text/xml";
                            break; // text extension
                        case ".txt":
                        case ".cfg":
                        case ".csv":
                        case ".conf":
                        case ".rc":
                            mimeType = "text/plain";
                            break; // text extension 
                        case ".htm":
                        case ".html":
                            mimeType = "text/html";
                            break; // html extension
                        case ".pdf":
                            mimeType = "application/pdf";
                            break; // pdf extension
                        case ".apk":
                            mimeType = "application/vnd.android.package-archive";
                            break; // android package file     
                    }

                    intent.SetDataAndType(uri, mimeType);
                    // Started from the application context, which has no activity task to join, so
                    // the chooser intent needs NewTask as well.
                    Android.App.Application.Context.StartActivity(Android.Content.Intent.CreateChooser(intent, "Choose an Application:").SetFlags(Android.Content.ActivityFlags.NewTask));
                   
                    // Reaching this line means the chooser was started, not that a viewer opened
                    // the file.
                    tcs.TrySetResult(true);

                }
                catch (Exception e)
                {
                    // Any failure while building or starting the intent is thrown to the
                    // OpenFileAsync caller when it awaits.
                    tcs.TrySetException(e);
                }
            }

            var result = await tcs.Task;
            return result;
        }

        /// <summary>
        /// With existing false, returns the combined path whether or not the file exists; with
        /// existing true, only when it exists. If the folder lookup throws, the error is logged and
        /// an empty string is returned.
        /// </summary>
        private string GetFilePath(string fileName, bool existing = false)
        {
            var filePath = string.Empty;
            try
            {
                var localPath = System.IO.Path.Combine(Android.App.Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryDownloads).Path, fileName);

                if ((existing && System.IO.File.Exists(localPath)) ||
                    !existing)
                {
                    filePath = localPath;
                }

            }
            catch(Exception ex)
            {
                Common.Mobile.Core.Utilities.Logger.Log(ex);
            }
            return filePath;
        }

        private Android.Net.Uri GetUriFileProvider(Java.IO.File file)
        {
            Android.Net.Uri uri = null;
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop)
            {
                try
                {
                    var context = Android.App.Application.Context;
                    // The authority is the package name plus ".fileprovider"; a lookup failure is
                    // logged and null is returned.
                    uri = AndroidX.Core.Content.FileProvider.GetUriForFile(context, context.PackageName + ".fileprovider", file);

                }
                catch (Exception ex)
                {
                    Common.Mobile.Core.Utilities.Logger.Log(ex);
                }
               
            }
            return uri;
        }

        static Android.Net.Uri GetUriSimple(Java.IO.File file)
        {
            Android.Net.Uri uri = null;
            // Builds a plain file uri only on versions below Lollipop; otherwise returns null.
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Lollipop)
            {
                try
                {
                    uri = Android.Net.Uri.FromFile(file);
                }
                catch (Exception ex)
                {
                    Common.Mobile.Core.Utilities.Logger.Log(ex);
                }

                
            }
            return uri;
        }
    }
}
