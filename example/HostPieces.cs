/*
 * Gives the libraries' clients two inputs from the host side. SettingsDeviceProfile turns the
 * local settings helper and the storage utility into a DeviceProfile, and HostPlatinumConfig hands
 * back one fixed PlaConfig. WriteDevice stores one device's header fields in the storage
 * containers. Program calls it on the same WindowsStorageUtility before it creates the
 * LocalSettingsHelper that SettingsDeviceProfile later reads.
 */
using Fusion.Shared.Standard.Contracts;
using Fusion.Shared.Standard.Utilities;

namespace Fusion.Example
{
    /// <summary>
    /// The device profile the host app hands in, read from the local settings.
    /// </summary>
    internal sealed class SettingsDeviceProfile : IDeviceProfile
    {
        private readonly ILocalSettingsHelper settings;
        private readonly IWindowsStorageUtility storage;

        internal SettingsDeviceProfile(ILocalSettingsHelper settings, IWindowsStorageUtility storage)
        {
            this.settings = settings;
            this.storage = storage;
        }

        /// <summary>
        /// A new DeviceProfile is built on each call rather than cached. The service tag fills both
        /// SerialNumber and ServiceTag. The OS version, SKU and language appear twice, as flat
        /// fields and again inside OSProfileDetails, so a change to one of those sources shows in
        /// both places.
        /// </summary>
        public DeviceProfile GetDeviceProfile()
        {
            return new DeviceProfile
            {
                SerialNumber = this.settings.ServiceTag,
                ServiceTag = this.settings.ServiceTag,
                Manufacturer = this.settings.Manufacturer,
                Model = this.settings.Model,
                FormFactor = this.settings.FormFactor,
                GeoId = this.settings.GeoID,
                LOB = this.settings.LOB,
                FusionLocale = this.settings.FusionLocale,
                Locale = this.settings.Locale,
                OobeDate = this.settings.OOBEDate,
                DeviceApplicationId = this.settings.DAID,
                ApplicationVersion = this.storage.ApplicationVersion,
                OsVersion = this.settings.OSVersion,
                OSSKU = this.settings.OSSKU,
                OsLanguage = this.settings.Language,
                OSProfileDetails = new OSProfile { OsVersion = this.settings.OSVersion, OSSKU = this.settings.OSSKU, OsLanguage = this.settings.Language },
            };
        }

        /// <summary>
        /// Writes a device's header fields into the containers a device would fill.
        /// </summary>
        internal static void WriteDevice(IWindowsStorageUtility storage)
        {
            storage.WmiStaticContainer.Values["ServiceTag"] = "ST123";
            storage.WmiStaticContainer.Values["FormFactor"] = "Laptop";
            storage.NonWMIContainer.Values["GeoID"] = "244";
            storage.NonWMIContainer.Values["OOBEDate"] = "2026-01-01";
            storage.WmiDynamicContainer.Values["OsSKU"] = "48";
            foreach (var field in new[] { ("Manufacturer", "Maker"), ("PN", "M-1"), ("LOB", "Consumer"), ("Fusion Locale", "en-US"), ("OSVer", "10.0.22631"), ("Language", "en-US"), ("DAID", "daid-1") })
            {
                storage.UwpContainer.Values[field.Item1] = field.Item2;
            }
        }
    }

    /// <summary>
    /// The Platinum and Application Insights settings the host app hands in.
    /// </summary>
    internal sealed class HostPlatinumConfig : IPlatinumConfig
    {
        private readonly PlaConfig config;

        internal HostPlatinumConfig(PlaConfig config)
        {
            this.config = config;
        }

        /// <summary>
        /// The same PlaConfig instance is returned on every call, so a change made through it is
        /// seen by every caller.
        /// </summary>
        public PlaConfig GetPlatinumConfig() => this.config;
    }
}
