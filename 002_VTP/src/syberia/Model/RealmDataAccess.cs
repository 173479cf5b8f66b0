/*
 * Every read loads and deserializes the whole file. Every write loads it, applies the change,
 * drops expired entries and rewrites it through a temporary copy. One lock serializes both reads
 * and writes within the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace syberia.Model
{
    /// <summary>
    /// One stored value; it is no longer read after ExpiresAt (UTC).
    /// </summary>
    public class PersistedData
    {
        public string DataValue { get; set; }
        public DateTime ExpiresAt { get; set; }
    }

    /// <summary>
    /// The app's key-value store, kept as one JSON file in the app's data folder. Each value is saved
    /// for a number of days; an absent or expired key reads as null.
    /// </summary>
    public static class RealmDataAccess
    {
        private const string FileName = "vtp_data.json";
        private static readonly object Sync = new object();

        private static string FilePath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), FileName);

        public static PersistedData GetData(string key)
        {
            lock (Sync)
            {
                // An entry that expires exactly now counts as expired, which matches the purge in
                // Update.
                return Load().TryGetValue(key, out var data) && data.ExpiresAt > DateTime.UtcNow ? data : null;
            }
        }

        public static T GetData<T>(string key)
        {
            var value = GetData(key)?.DataValue;
            // A missing or expired key gives default(T): null for reference types, 0 for int.
            return value == null ? default(T) : JsonConvert.DeserializeObject<T>(value);
        }

        public static void SaveData(string key, string value, int durationDays)
        {
            // When durationDays is 0 or less, the entry expires at once, so the purge in Update
            // drops it before it is written.
            Update(data => data[key] = new PersistedData { DataValue = value, ExpiresAt = DateTime.UtcNow.AddDays(durationDays) });
        }

        public static void DeleteData(string key)
        {
            Update(data => data.Remove(key));
        }

        public static void ClearAllRealm()
        {
            Update(data => data.Clear());
        }

        private static Dictionary<string, PersistedData> Load()
        {
            var path = FilePath;
            // A missing file, or a file holding JSON null, reads as an empty store.
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, PersistedData>>(File.ReadAllText(path)) ?? new Dictionary<string, PersistedData>()
                : new Dictionary<string, PersistedData>();
        }

        private static void Update(Action<Dictionary<string, PersistedData>> change)
        {
            lock (Sync)
            {
                var data = Load();
                change(data);
                // The keys are copied first because removing from a Dictionary while enumerating
                // its keys throws.
                foreach (var key in new List<string>(data.Keys))
                {
                    if (data[key].ExpiresAt <= DateTime.UtcNow)
                        data.Remove(key);
                }

                var path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // The full text goes to a .tmp file first and then replaces the store in one move.
                File.WriteAllText(path + ".tmp", JsonConvert.SerializeObject(data));
                File.Move(path + ".tmp", path, true);
            }
        }
    }
}
