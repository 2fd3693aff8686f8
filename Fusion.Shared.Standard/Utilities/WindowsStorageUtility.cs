using System;
using System.IO;
using Windows.ApplicationModel;
using Windows.Storage;

namespace Fusion.Shared.Standard.Utilities
{
    /// <summary>
    /// This class contains the storage related properties which is common to all the platforms.
    /// </summary>
    public class WindowsStorageUtility : IWindowsStorageUtility
    {
        /// <summary>
        /// Defines the LocalSettings Container.
        /// </summary>
        private static readonly ApplicationDataContainer LocalSettingsValue = ApplicationData.Current.LocalSettings;

        /// <summary>
        /// Defines the applicationVersion.
        /// </summary>
        private static readonly string ApplicationVersionValue = string.Format("{0}.{1}.{2}.{3}",
            Package.Current.Id.Version.Major,
            Package.Current.Id.Version.Minor,
            Package.Current.Id.Version.Build,
            Package.Current.Id.Version.Revision);

        /// <summary>
        /// Installed path for the application.
        /// </summary>
        private StorageFolder installedPath = Package.Current.InstalledLocation;

        /// <summary>
        /// Storage Location for the application.
        /// </summary>
        private string localFolderPath = ApplicationData.Current.LocalFolder.Path;

        /// <summary>
        /// Defines the storageFolderPath.
        /// </summary>
        private string storageFolderPath;

        /// <summary>
        /// Gets or sets the local folder path.
        /// </summary>
        public string LocalFolderPath
        {
            get
            {
                return localFolderPath;
            }
            // Only this instance sees the change; the app's real local folder is not moved.
            set
            { localFolderPath = value; }
        }

        /// <summary>
        /// Gets or sets the Storage Folder Path.
        /// </summary>
        public string StorageFolderPath
        {
            get
            {
                // Always reread from the install location, so a value set through the setter is
                // overwritten on the next read.
                storageFolderPath = installedPath.Path;
                return storageFolderPath;
            }
            set
            { storageFolderPath = value; }
        }

        /// <summary>
        /// Gets the application version.
        /// </summary>
        public string ApplicationVersion
        {
            get
            {
                return ApplicationVersionValue;
            }
        }

        /// <summary>
        /// Gets the Local Settings.
        /// </summary>
        public ApplicationDataContainer LocalSettings
        {
            get { return LocalSettingsValue; }
        }

        /// <summary>
        /// Gets the UWP Container.
        /// </summary>
        public ApplicationDataContainer UwpContainer
        {
            // Each read creates the container if absent and otherwise opens the existing one, so
            // repeated reads return the same stored data.
            get { return LocalSettingsValue.CreateContainer("UWPContainer", ApplicationDataCreateDisposition.Always); }
        }

        /// <summary>
        /// Gets the Container to store non-WMI settings.
        /// </summary>
        public ApplicationDataContainer NonWMIContainer
        {
            get
            {
                // Each read opens or creates this named container, so the name must stay stable to
                // keep saved settings.
                return LocalSettingsValue.CreateContainer("NonWMIContainer", ApplicationDataCreateDisposition.Always);
            }
        }

        /// <summary>
        /// Gets the Container to store static WMI information.
        /// </summary>
        public ApplicationDataContainer WmiStaticContainer
        {
            get
            {
                // Each read opens or creates this named container.
                return LocalSettingsValue.CreateContainer("WMIStaticContainer",
                    ApplicationDataCreateDisposition.Always);
            }
        }

        /// <summary>
        /// Gets the Container to store dynamic WMI information.
        /// </summary>
        public ApplicationDataContainer WmiDynamicContainer
        {
            get
            {
                // Static and dynamic WMI data live in separate containers and can be cleared
                // independently.
                return LocalSettingsValue.CreateContainer("WMIDynamicContainer",
                    ApplicationDataCreateDisposition.Always);
            }
        }

        /// <summary>
        /// Gets the Container to store services settings.
        /// </summary>
        public ApplicationDataContainer ServicesContainer
        {
            get
            {
                // The underscore in this name is part of the stored key; renaming it orphans
                // existing settings.
                return LocalSettingsValue.CreateContainer("Services_Container", ApplicationDataCreateDisposition.Always);
            }
        }
    }
}
