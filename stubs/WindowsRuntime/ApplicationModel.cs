// Stand-in for the Windows Runtime API (Windows.ApplicationModel): the package is the running
// application, its version the entry assembly's and its installed location the base directory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using Windows.Storage;

namespace Windows.ApplicationModel
{
    public sealed class Package
    {
        private static readonly Lazy<Package> current = new Lazy<Package>(() => new Package());

        /// <summary>
        /// Here Package.Current always answers, with the entry assembly's version and the base
        /// directory. UWP throws for a process that has no package identity.
        /// </summary>
        public static Package Current => current.Value;

        public PackageId Id { get; } = new PackageId();

        public StorageFolder InstalledLocation { get; } = new StorageFolder(AppContext.BaseDirectory);
    }

    public sealed class PackageId
    {
        internal PackageId()
        {
            var version = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0, 0, 0);
            this.Version = new PackageVersion
            {
                Major = (ushort)Math.Max(version.Major, 0),
                Minor = (ushort)Math.Max(version.Minor, 0),
                Build = (ushort)Math.Max(version.Build, 0),
                Revision = (ushort)Math.Max(version.Revision, 0),
            };
        }

        public PackageVersion Version { get; }
    }

    public struct PackageVersion
    {
        public ushort Major;
        public ushort Minor;
        public ushort Build;
        public ushort Revision;
    }
}

namespace Windows.ApplicationModel.Background
{
    /// <summary>
    /// The app's registered background tasks, kept for the life of the process.
    /// </summary>
    public sealed class BackgroundTaskRegistration
    {
        private static readonly ConcurrentDictionary<Guid, BackgroundTaskRegistration> tasks = new ConcurrentDictionary<Guid, BackgroundTaskRegistration>();

        private BackgroundTaskRegistration(string name)
        {
            this.Name = name;
        }

        public static IReadOnlyDictionary<Guid, BackgroundTaskRegistration> AllTasks => new Dictionary<Guid, BackgroundTaskRegistration>(tasks);

        private readonly Guid taskId = Guid.NewGuid();

        public string Name { get; }

        /// <summary>
        /// This stub ignores cancelTask. In UWP, passing true also cancels a running instance of
        /// the task.
        /// </summary>
        public void Unregister(bool cancelTask)
        {
            tasks.TryRemove(this.taskId, out _);
        }

        internal static BackgroundTaskRegistration Register(string name)
        {
            var registration = new BackgroundTaskRegistration(name);
            tasks[registration.taskId] = registration;
            return registration;
        }
    }

    public sealed class BackgroundTaskBuilder
    {
        public string Name { get; set; }

        public BackgroundTaskRegistration Register() => BackgroundTaskRegistration.Register(this.Name);
    }
}
