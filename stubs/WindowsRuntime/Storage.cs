// Stand-in for the Windows Runtime API (Windows.Storage): the app's local folder is a real directory and
// its local settings live in memory for the life of the process.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Windows.Foundation.Collections;

namespace Windows.Storage
{
    public enum CreationCollisionOption
    {
        OpenIfExists,
    }

    public enum ApplicationDataCreateDisposition
    {
        Always,
    }

    /// <summary>
    /// The app's data stores: LocalFolder is FUSION_LOCAL_FOLDER, or Fusion/LocalState under the
    /// user's local application data folder.
    /// </summary>
    public sealed class ApplicationData
    {
        private static readonly Lazy<ApplicationData> current = new Lazy<ApplicationData>(() => new ApplicationData());

        private readonly Lazy<StorageFolder> localFolder = new Lazy<StorageFolder>(() =>
        {
            var path = Environment.GetEnvironmentVariable("FUSION_LOCAL_FOLDER");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fusion", "LocalState");
            }

            Directory.CreateDirectory(path);
            return new StorageFolder(path);
        });

        public static ApplicationData Current => current.Value;

        public StorageFolder LocalFolder => this.localFolder.Value;

        /// <summary>
        /// Values here are lost when the process exits, whereas UWP keeps local settings across app
        /// runs.
        /// </summary>
        public ApplicationDataContainer LocalSettings { get; } = new ApplicationDataContainer(string.Empty);
    }

    public sealed class ApplicationDataContainer
    {
        private readonly ConcurrentDictionary<string, ApplicationDataContainer> containers = new ConcurrentDictionary<string, ApplicationDataContainer>();

        internal ApplicationDataContainer(string name)
        {
            this.Name = name;
        }

        public string Name { get; }

        public IPropertySet Values { get; } = new PropertySet();

        public ApplicationDataContainer CreateContainer(string name, ApplicationDataCreateDisposition disposition)
        {
            return this.containers.GetOrAdd(name, key => new ApplicationDataContainer(key));
        }
    }

    public sealed class StorageFolder
    {
        internal StorageFolder(string path)
        {
            this.Path = path;
        }

        public string Path { get; }

        public Task<StorageFolder> CreateFolderAsync(string desiredName, CreationCollisionOption options)
        {
            var path = System.IO.Path.Combine(this.Path, desiredName);
            Directory.CreateDirectory(path);
            return Task.FromResult(new StorageFolder(path));
        }

        public Task<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options)
        {
            var path = System.IO.Path.Combine(this.Path, desiredName);
            if (!File.Exists(path))
            {
                File.WriteAllBytes(path, new byte[0]);
            }

            return Task.FromResult(new StorageFile(path));
        }

        public Task<StorageFile> GetFileAsync(string name)
        {
            var path = System.IO.Path.Combine(this.Path, name);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The file was not found.", path);
            }

            return Task.FromResult(new StorageFile(path));
        }
    }

    public sealed class StorageFile
    {
        internal StorageFile(string path)
        {
            this.Path = path;
        }

        public string Path { get; }
    }

    public static class FileIO
    {
        public static Task<string> ReadTextAsync(StorageFile file)
        {
            return Task.FromResult(File.ReadAllText(file.Path, Encoding.UTF8));
        }

        public static Task WriteTextAsync(StorageFile file, string contents)
        {
            File.WriteAllText(file.Path, contents, new UTF8Encoding(false));
            return Task.CompletedTask;
        }
    }
}

namespace Windows.Foundation.Collections
{
    /// <summary>
    /// Settings values by key; reading a missing key gives null.
    /// </summary>
    public interface IPropertySet
    {
        object this[string key] { get; set; }

        IEnumerable<string> Keys { get; }

        bool ContainsKey(string key);

        bool Remove(string key);
    }

    internal sealed class PropertySet : IPropertySet
    {
        private readonly ConcurrentDictionary<string, object> values = new ConcurrentDictionary<string, object>();

        public object this[string key]
        {
            get { return this.values.TryGetValue(key, out var value) ? value : null; }
            // This stub stores any object with no type or size check. UWP settings accept only
            // Windows Runtime data types and reject a value over the per-setting size limit.
            set { this.values[key] = value; }
        }

        public IEnumerable<string> Keys => this.values.Keys;

        public bool ContainsKey(string key) => this.values.ContainsKey(key);

        public bool Remove(string key) => this.values.TryRemove(key, out _);
    }
}
