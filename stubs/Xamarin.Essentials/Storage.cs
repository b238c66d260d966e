// Stand-in for Xamarin.Essentials (Xamarin.Essentials package): FileSystem, Preferences and SecureStorage kept in JSON files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        // The folder named by PRIDELIX_APPDATA, else ~/.local/share/pridelix; created if missing.
        public static string AppDataDirectory
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("PRIDELIX_APPDATA");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "pridelix");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    // A string-valued key store written through to FileSystem.AppDataDirectory/<fileName>; setting null removes the key.
    // Read from the file on first use and again whenever AppDataDirectory names another folder.
    internal sealed class JsonStore
    {
        readonly string _fileName;
        readonly object _lock = new object();
        Dictionary<string, string> _values;
        string _path;

        public JsonStore(string fileName)
        {
            _fileName = fileName;
        }

        Dictionary<string, string> Values()
        {
            var path = Path.Combine(FileSystem.AppDataDirectory, _fileName);
            if (_values == null || path != _path)
            {
                _path = path;
                _values = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                    : new Dictionary<string, string>();
            }
            return _values;
        }

        // Written whole to a side file, then moved over the store: a reader never sees it half written.
        void Save()
        {
            File.WriteAllText(_path + ".tmp", JsonSerializer.Serialize(_values));
            File.Move(_path + ".tmp", _path, true);
        }

        public string Get(string key)
        {
            lock (_lock)
                return Values().TryGetValue(key, out var value) ? value : null;
        }

        public void Set(string key, string value)
        {
            lock (_lock)
            {
                if (value == null)
                    Values().Remove(key);
                else
                    Values()[key] = value;
                Save();
            }
        }
    }

    public static class Preferences
    {
        static readonly JsonStore Store = new JsonStore("preferences.json");
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Set(string key, string value) => Store.Set(key, value);
        public static void Set(string key, bool value) => Store.Set(key, value.ToString(Inv));
        public static void Set(string key, int value) => Store.Set(key, value.ToString(Inv));
        public static void Set(string key, DateTime value) => Store.Set(key, value.ToBinary().ToString(Inv));

        public static string Get(string key, string defaultValue) => Store.Get(key) ?? defaultValue;
        public static bool Get(string key, bool defaultValue) => Store.Get(key) is string s ? bool.Parse(s) : defaultValue;
        public static int Get(string key, int defaultValue) => Store.Get(key) is string s ? int.Parse(s, Inv) : defaultValue;
        public static DateTime Get(string key, DateTime defaultValue) => Store.Get(key) is string s ? DateTime.FromBinary(long.Parse(s, Inv)) : defaultValue;

        public static void Remove(string key) => Store.Set(key, null);
    }

    public static class SecureStorage
    {
        /// <summary>
        /// Values sit as plain text in a JSON file; Xamarin.Essentials keeps them in the iOS
        /// Keychain or in KeyStore-encrypted storage on Android.
        /// </summary>
        static readonly JsonStore Store = new JsonStore("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(Store.Get(key));

        public static Task SetAsync(string key, string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            Store.Set(key, value);
            return Task.CompletedTask;
        }
    }
}

namespace Xamarin.Essentials.Interfaces
{
    /// <summary>
    /// Only the setters and Remove are declared; the library's IPreferences also has Get overloads,
    /// ContainsKey and Clear.
    /// </summary>
    public interface IPreferences
    {
        void Set(string key, string value);
        void Set(string key, bool value);
        void Set(string key, int value);
        void Set(string key, DateTime value);
        void Remove(string key);
    }

    /// <summary>
    /// The library's ISecureStorage declares GetAsync, SetAsync, Remove and RemoveAll; this one
    /// declares nothing.
    /// </summary>
    public interface ISecureStorage
    {
    }
}

namespace Xamarin.Essentials.Implementation
{
    using Xamarin.Essentials.Interfaces;

    // The implementations shipped with Xamarin.Essentials.Interfaces: they forward to the static classes (the app calls
    // no ISecureStorage member).
    public class PreferencesImplementation : IPreferences
    {
        public void Set(string key, string value) => Preferences.Set(key, value);
        public void Set(string key, bool value) => Preferences.Set(key, value);
        public void Set(string key, int value) => Preferences.Set(key, value);
        public void Set(string key, DateTime value) => Preferences.Set(key, value);
        public void Remove(string key) => Preferences.Remove(key);
    }

    public class SecureStorageImplementation : ISecureStorage
    {
    }
}
