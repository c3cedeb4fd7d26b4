// Stand-in for the servers' databases: the seed file's collections (TalroNor, iTrak and
// Prirotix reference data and users) and whatever the app posts, kept in memory per server
// instance, plus the signed-in sessions of each product.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    public class Session
    {
        public string Product { get; init; }
        public string Key { get; init; }
        public JObject User { get; init; }
        public string UserName => (string)(User["User1"] ?? User["UserName"] ?? User["username"]);
    }

    public class Store
    {
        /// <summary>
        /// Every collection and session lives only in these in-memory dictionaries and is lost when
        /// the instance goes, whereas a database keeps its data after the server stops.
        /// </summary>
        private readonly Dictionary<string, List<JObject>> _collections = new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Session> _sessions = new();

        public JObject Seed { get; }
        public object Sync { get; } = new object();

        public Store(string seedJson = null)
        {
            if (seedJson == null)
            {
                using var stream = typeof(Store).Assembly.GetManifestResourceStream("seed.json");
                seedJson = new StreamReader(stream).ReadToEnd();
            }
            Seed = Parse(seedJson);
            foreach (var product in Seed.Properties().Where(p => p.Value is JObject))
                foreach (var collection in ((JObject)product.Value).Properties().Where(p => p.Value is JArray))
                    _collections[$"{product.Name}/{collection.Name}"] = collection.Value.OfType<JObject>().ToList();
        }

        /// <summary>A collection such as "TalroNor/HLocation"; created empty when the seed has none.</summary>
        public List<JObject> Collection(string name)
        {
            lock (Sync)
            {
                if (!_collections.TryGetValue(name, out var list))
                    _collections[name] = list = new List<JObject>();
                return list;
            }
        }

        public List<T> All<T>(string name, Func<JObject, bool> where = null)
        {
            lock (Sync)
                return Collection(name).Where(where ?? (_ => true)).Select(o => o.ToObject<T>()).ToList();
        }

        /// <summary>Stores a posted object, numbering its id property when it has none yet.</summary>
        public JObject Add(string name, object item, string idProperty = null)
        {
            var json = item as JObject ?? Parse(JsonConvert.SerializeObject(item));
            lock (Sync)
            {
                var list = Collection(name);
                if (idProperty != null && (json[idProperty] == null || json[idProperty].Type == JTokenType.Null || (int)json[idProperty] <= 0))
                    json[idProperty] = list.Select(o => (int?)o[idProperty] ?? 0).DefaultIfEmpty(0).Max() + 1;
                var existing = idProperty == null ? null : list.FirstOrDefault(o => JToken.DeepEquals(o[idProperty], json[idProperty]));
                if (existing != null)
                    list[list.IndexOf(existing)] = json;
                else
                    list.Add(json);
            }
            return json;
        }

        public string Setting(string product, string name) => (string)Seed[product]?["Settings"]?[name];

        public JObject FindUser(string product, string userName, string password = null)
        {
            lock (Sync)
                return Collection($"{product}/Users").FirstOrDefault(u =>
                    string.Equals((string)(u["User1"] ?? u["UserName"] ?? u["username"]), userName, StringComparison.OrdinalIgnoreCase)
                    && (password == null || (string)(u["Password"] ?? u["password"]) == password));
        }

        public Session OpenSession(string product, JObject user, string key = null)
        {
            var session = new Session { Product = product, User = user, Key = key ?? NewToken() };
            lock (Sync)
                _sessions[session.Key] = session;
            return session;
        }

        public Session FindSession(string key)
        {
            if (string.IsNullOrEmpty(key))
                return null;
            lock (Sync)
                return _sessions.TryGetValue(key, out var session) ? session : null;
        }

        public void CloseSession(string key)
        {
            lock (Sync)
                _sessions.Remove(key ?? string.Empty);
        }

        /// <summary>
        /// The session an Authorization value names: "Bearer {token}" (iTrak, sign-in) or the
        /// TalroNor "TELRETIA-MOBILE-SESSION base64(UTF-16 "{userId}:{sessionId}")".
        /// </summary>
        public Session SessionFromHeader(string authorization)
        {
            if (string.IsNullOrWhiteSpace(authorization))
                return null;
            var parts = authorization.Trim().Split(' ', 2);
            if (parts.Length == 2 && parts[0].Equals("Bearer", StringComparison.OrdinalIgnoreCase))
                return FindSession(parts[1].Trim());
            if (parts.Length == 2 && parts[0] == "TELRETIA-MOBILE-SESSION")
            {
                try
                {
                    var pair = Encoding.Unicode.GetString(Convert.FromBase64String(parts[1].Trim())).Split(':', 2);
                    var session = FindSession(pair[1]);
                    return session != null && (string)session.User["Id"] == pair[0] ? session : null;
                }
                catch (FormatException)
                {
                    return null;
                }
            }
            return null;
        }

        public static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(20)).ToLowerInvariant();

        /// <summary>Reads JSON as sent, keeping date text as text (string fields of the DTOs stay as written).</summary>
        public static JObject Parse(string json)
        {
            using var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
            return JObject.Load(reader);
        }
    }
}
