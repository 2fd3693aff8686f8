/*
 * Exposes local and storage folder paths, the application version and several named
 * ApplicationDataContainer instances for settings.
 */
using Newtonsoft.Json;
using Windows.Storage;

namespace Fusion.Shared.Standard.Utilities
{
    public interface IWindowsStorageUtility
    {
        string LocalFolderPath { get; set; }

        string StorageFolderPath { get; set; }

        string ApplicationVersion { get; }

        /// <summary>
        /// The settings methods of ILocalSettingsHelper take an optional ApplicationDataContainer,
        /// so callers can aim reads and writes at one of these containers.
        /// </summary>
        ApplicationDataContainer LocalSettings { get; }

        ApplicationDataContainer UwpContainer { get; }

        ApplicationDataContainer NonWMIContainer { get; }

        ApplicationDataContainer WmiStaticContainer { get; }

        ApplicationDataContainer WmiDynamicContainer { get; }

        ApplicationDataContainer ServicesContainer { get; }

    }
}
