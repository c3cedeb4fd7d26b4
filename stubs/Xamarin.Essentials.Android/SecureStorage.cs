// Stand-in for the Android implementation of Xamarin.Essentials' SecureStorage (the netstandard build
// served here throws for it). Compiled into the app head (008), where it takes the place of the
// package's class for 008's CredentialsService. On a device the values are kept encrypted with a key in
// the Android key store; headless there is no key store, so they are kept, as written, in one file
// among the app's private files (Context.FilesDir).
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private static readonly object Gate = new object();

        private static string FilePath => Path.Combine(Android.App.Application.Context.FilesDir.Path, "secure-storage.json");

        public static Task<string> GetAsync(string key)
        {
            lock (Gate)
                return Task.FromResult(Read().TryGetValue(key, out var value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            lock (Gate)
            {
                var values = Read();
                values[key] = value;
                Write(values);
            }
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            lock (Gate)
            {
                var values = Read();
                var removed = values.Remove(key);
                Write(values);
                return removed;
            }
        }

        private static Dictionary<string, string> Read() =>
            File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        private static void Write(Dictionary<string, string> values) => File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
    }
}
