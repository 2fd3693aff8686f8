/*
 * Reads and writes named string values in Windows application data containers and exposes each one
 * as a typed property, all built on GetValuesFromSettings and SetValuesToSettings. Most properties
 * keep a private field as a per-instance cache. The getter reads the container only while that
 * field is null or empty, and the setter updates the field and then writes through to the
 * container. Other properties skip the cache and read storage on every get. Calls that pass no
 * container use windowsStorageUtility.LocalSettings, so the same key in different containers holds
 * separate values. Bools are stored with bool.ToString and read back with bool.TryParse.
 */
using Fusion.Shared.Standard.Contracts;
using Fusion.Shared.Standard.LogManager;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.ApplicationModel;
using Windows.Storage;

namespace Fusion.Shared.Standard.Utilities
{
    /// <summary>
    /// Class for reading and writing the local settings
    /// </summary>
    public class LocalSettingsHelper : ILocalSettingsHelper
    {
        /// <summary>
        /// Logger used by the get, set and remove helpers to record each lookup and write at debug
        /// level.
        /// </summary>
        private readonly ISerilogManager log;
        /// <summary>
        /// Supplies every container used here: LocalSettings as the default, plus the named
        /// containers that individual properties pass explicitly.
        /// </summary>
        private readonly IWindowsStorageUtility windowsStorageUtility;
        /// <summary>
        /// Class name passed as the source tag on every log call.
        /// </summary>
        private static readonly string ClassName = typeof(LocalSettingsHelper).Name;

        #region private fields to save and get

        /// <summary>
        /// Cache fields hold the last value read or written through their property for the life of
        /// this instance. For string caches an empty value looks the same as "not loaded", so a
        /// missing key is looked up again on every get. Once a cached getter has a value, later
        /// changes made to the container by other code are not seen through that property.
        /// </summary>
        private string firstName;
        private string serviceTag;
        private string manufacturer;
        private string daid;
        private string expressServiceCode;
        private string biosId;
        private string cpuName;
        private string biosVersion;
        /// <summary>
        /// Nullable so that null means "not yet read". After the first get or any set it holds a
        /// value for the rest of this instance's life.
        /// </summary>
        private bool? isOTPSent;
        private string formFactor;
        private string screenType;
        private string oobeDate;
        private string lob;
        private string model;
        private string migrationState;
        private string region;
        private string ramSize;
        private string osVersion;
        private string fusionLocale;
        private string language;
        private string locale;
        private string applicationLaunchCount;
        private string firstLaunchDate;
        private string launchCount;
        private string initialSModeStatus;
        private string serviceWorkflowState;
        private bool? isPreLaunchActivated;
        private string fusionServiceLink;
        /// <summary>
        /// Null until the first get, which fills it with 0 or the parsed stored number.
        /// </summary>
        private int? tnTDisplayIndex;
        private string regVer;
        private string heartBeatTriggerTime;
        private string appUpgradeTaskStatus;
        private bool? isRegistrationComplete;
        private bool? win32AppInstallStatus;
        private string secureModeEnabledStatus;
        private bool? isRetailFlag;
        private string warrantyEndDate;
        private string warrantyName;
        private string bridgeStatus;
        private string osSKU;
        private string osEdition;
        private string geoID;
        private string dbxSplash;
        /// <summary>
        /// Overwritten on every get of WalkAwaySnoozeEndTime. The setter writes only to storage,
        /// not to this field.
        /// </summary>
        private DateTime? walkAwaySnoozeEndTime;
        /// <summary>
        /// These presence and walk-away bool fields are out targets for bool.TryParse on each get,
        /// so they only hold the last value read and never short-circuit a lookup.
        /// </summary>
        private bool isWalkAwayLockOn;
        private string walkAwayLockTime;
        private bool isPresenceDetectionOnBoardingCompleted;
        private bool isLookAwayDetectOn;
        private bool isWakeOnApproachOn;
        private string toastId;
        private bool isPresenceDetectionOn;
        private bool isExternalMonitorPreferencesEnabled;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serilogManager"></param>
        /// <param name="windowsStorageUtility"></param>
        public LocalSettingsHelper(ISerilogManager serilogManager, IWindowsStorageUtility windowsStorageUtility)
        {
            // Only stores the dependencies; no container is touched until a property or method is
            // used.
            log = serilogManager;
            this.windowsStorageUtility = windowsStorageUtility;
        }

        #region Local settings properties
        /// <summary>
        /// service Tag of the system
        /// </summary>
        public string ServiceTag
        {
            get
            {
                // Read-only here: the value comes only from the WMI static container. An empty
                // result is queried again on the next get.
                if (string.IsNullOrEmpty(serviceTag))
                {
                    serviceTag = GetValuesFromSettings("ServiceTag", windowsStorageUtility.WmiStaticContainer);
                }
                return serviceTag;
            }
        }

        /// <summary>
        /// First name of user
        /// </summary>
        public string FirstName
        {
            get
            {
                if (string.IsNullOrEmpty(firstName))
                {
                    // Stored under the short key "FN" in the non-WMI container; the getter and the
                    // setter must use the same key and container.
                    firstName = GetValuesFromSettings("FN", windowsStorageUtility.NonWMIContainer);
                }
                return firstName;
            }
            set
            {
                // The field is updated before the write, so the cache matches the value passed
                // even when SetValuesToSettings skips an unchanged value.
                firstName = value;
                SetValuesToSettings("FN", value, windowsStorageUtility.NonWMIContainer);
            }
        }

        /// <summary>
        /// System manufactures
        /// </summary>
        public string Manufacturer
        {
            get
            {
                if (string.IsNullOrEmpty(manufacturer))
                {
                    manufacturer = GetValuesFromSettings("Manufacturer", windowsStorageUtility.UwpContainer);
                }
                return manufacturer;
            }
            set
            {
                manufacturer = value;
                SetValuesToSettings("Manufacturer", value, windowsStorageUtility.UwpContainer);
            }
        }

        /// <summary>
        /// DAID
        /// </summary>
        public string DAID
        {
            get
            {
                if (string.IsNullOrEmpty(daid))
                {
                    daid = GetValuesFromSettings("DAID", windowsStorageUtility.UwpContainer);
                }
                return daid;
            }
            set
            {
                daid = value;
                SetValuesToSettings("DAID", value, windowsStorageUtility.UwpContainer);
            }
        }

        /// <summary>
        /// Express service code
        /// </summary>
        public string ExpressServiceCode
        {
            get
            {
                if (string.IsNullOrEmpty(expressServiceCode))
                {
                    // Read-only, from the WMI static container, like ServiceTag.
                    expressServiceCode = GetValuesFromSettings("ExpressServiceCode", windowsStorageUtility.WmiStaticContainer);
                }
                return expressServiceCode;
            }
        }

        /// <summary>
        /// Bios ID
        /// </summary>
        public string BiosID
        {
            get
            {
                if (string.IsNullOrEmpty(biosId))
                {
                    // Read-only, from the WMI static container.
                    biosId = GetValuesFromSettings("BiosID", windowsStorageUtility.WmiStaticContainer);
                }
                return biosId;
            }
        }

        /// <summary>
        /// Form Factor
        /// </summary>
        public string FormFactor
        {
            get
            {
                if (string.IsNullOrEmpty(formFactor))
                {
                    // Read-only, from the WMI static container.
                    formFactor = GetValuesFromSettings("FormFactor", windowsStorageUtility.WmiStaticContainer);
                }
                return formFactor;
            }
        }

        /// <summary>
        /// Screan Type
        /// </summary>
        public string ScreenType
        {
            get
            {
                if (string.IsNullOrEmpty(screenType))
                {
                    screenType = GetValuesFromSettings("ScreenType", windowsStorageUtility.UwpContainer);
                }
                return screenType;
            }
            set
            {
                screenType = value;
                SetValuesToSettings("ScreenType", value, windowsStorageUtility.UwpContainer);
            }
        }

        /// <summary>
        /// Dbx splash
        /// </summary>
        public string DbxSplash
        {
            get
            {
                if (string.IsNullOrEmpty(dbxSplash))
                {
                    // No container argument, so this key lives in the default LocalSettings rather
                    // than in the UWP container used by its neighbours.
                    dbxSplash = GetValuesFromSettings("dbx_splash");
                }
                return dbxSplash;
            }
            set
            {
                dbxSplash = value;
                SetValuesToSettings("dbx_splash", value);
            }
        }

        /// <summary>
        /// OOBEDate
        /// </summary>
        public string OOBEDate
        {
            get
            {
                if (string.IsNullOrEmpty(oobeDate))
                {
                    // Read-only, from the non-WMI container; nothing in this class writes it.
                    oobeDate = GetValuesFromSettings("OOBEDate", windowsStorageUtility.NonWMIContainer);
                }
                return oobeDate;
            }
        }

        /// <summary>
        /// LOB
        /// </summary>
        public string LOB
        {
            get
            {
                if (string.IsNullOrEmpty(lob))
                {
                    lob = GetValuesFromSettings("LOB", windowsStorageUtility.UwpContainer);
                }
                return lob;
            }
            set
            {
                lob = value;
                SetValuesToSettings("LOB", value, windowsStorageUtility.UwpContainer);
            }
        }

        /// <summary>
        /// Set ValueTobeWrite
        /// </summary>
        public string BridgeParameter
        {
            set
            {
                // Write-only, with no getter and no cache field. The value can only be read back
                // through GetValuesFromSettings("BridgeParameter") on LocalSettings.
                SetValuesToSettings("BridgeParameter", value);
            }
        }

        /// <summary>
        /// Model Number
        /// </summary>
        public string Model
        {
            get
            {
                if (string.IsNullOrEmpty(model))
                {
                    // Stored under the key "PN", not "Model"; reads and writes must keep that key.
                    model = GetValuesFromSettings("PN", windowsStorageUtility.UwpContainer);
                }
                return model;
            }
            set
            {
                model = value;
                SetValuesToSettings("PN", value, windowsStorageUtility.UwpContainer);
            }
        }

        /// <summary>
        /// Region
        /// </summary>
        public string Region
        {
            get
            {
                if (string.IsNullOrEmpty(region))
                {
                    region = GetValuesFromSettings("Region", windowsStorageUtility.UwpContainer);
                }
                return region;
            }
            set
            {
                region = value;
                SetValuesToSettings("Region", value, windowsStorageUtility.UwpContainer);
            }
        }

        /// <summary>
        /// RAM size
        /// </summary>
        public string RAMSize
        {
            get
            {
                if (string.IsNullOrEmpty(ramSize))
                {
                    // Read-only, from the WMI dynamic container, but cached after the first
                    // non-empty read, so later changes to that container are not picked up by this
                    // instance.
                    ramSize = GetValuesFromSettings("RAMSize", windowsStorageUtility.WmiDynamicContainer);
                }
                return ramSize;
            }
        }

        /// <summary>
        /// CPU Name
        /// </summary>
        public string CPUName
        {
            get
            {
                if (string.IsNullOrEmpty(cpuName))
                {
                    cpuName = GetValuesFromSettings("CPUName", windowsStorageUtility.WmiDynamicContainer);
                }
                return cpuName;
            }
        }

        public List<string> GPU
        {
            // Not cached: the stored JSON array text is deserialized into a new list on every get.
            // A missing key passes an empty string to the deserializer.
            get { return JsonConvert.DeserializeObject<List<string>>(GetValuesFromSettings("GPU", windowsStorageUtility.WmiDynamicContainer)); }
        }

        /// <summary>
        /// OS version
        /// </summary>
        public string OSVersion
        {
            get
            {
                if (string.IsNullOrEmpty(osVersion))
                {
                    osVersion = GetValuesFromSettings("OSVer", windowsStorageUtility.UwpContainer);
                }
                return osVersion;
            }
            set
            {
                osVersion = value;
                SetValuesToSettings("OSVer", value, windowsStorageUtility.UwpContainer);
            }
        }

        /// <summary>
        /// Fusion locale
        /// </summary>
        public string FusionLocale
        {
            get
            {
                if (string.IsNullOrEmpty(fusionLocale))
                {
                    // The storage key contains a space ("Fusion Locale"); it must be spelled
                    // exactly so to reach existing values.
                    fusionLocale = GetValuesFromSettings("Fusion Locale", windowsStorageUtility.UwpContainer);
                }
                return fusionLocale;
            }
            set
            {
                fusionLocale = value;
                SetValuesToSettings("Fusion Locale", value, windowsStorageUtility.UwpContainer);
            }
        }

        /// <summary>
        /// Language
        /// </summary>
        public string Language
        {
            get
            {
                if (string.IsNullOrEmpty(language))
                {
                    language = GetValuesFromSettings("Language", windowsStorageUtility.UwpContainer);
                }
                return language;
            }
            set
            {
                language = value;
                SetValuesToSettings("Language", value, windowsStorageUtility.UwpContainer);
            }
        }

        /// <summary>
        /// Locale
        /// </summary>
        public string Locale
        {
            get
            {
                if (string.IsNullOrEmpty(locale))
                {
                    locale = GetValuesFromSettings("Locale", windowsStorageUtility.UwpContainer);
                }
                return locale;
            }
            set
            {
                locale = value;
                SetValuesToSettings("Locale", value, windowsStorageUtility.UwpContainer);
            }
        }

        /// <summary>
        /// Lid
        /// </summary>
        public string Lid
        {
            // Pass-through with no cache: every get reads the UWP container and every set writes
            // to it.
            get { return GetValuesFromSettings("Lid", windowsStorageUtility.UwpContainer); }
            set { SetValuesToSettings("Lid", value, windowsStorageUtility.UwpContainer); }
        }

        /// <summary>
        /// GeoID
        /// </summary>
        public string GeoID
        {
            get
            {
                if (string.IsNullOrEmpty(geoID))
                {
                    // Read-only, from the non-WMI container, cached after the first non-empty
                    // read.
                    geoID = GetValuesFromSettings("GeoID", windowsStorageUtility.NonWMIContainer);
                }

                return geoID;
            }
        }

        /// <summary>
        /// OSEdition
        /// </summary>
        public string OSEdition
        {
            get
            {
                if (string.IsNullOrEmpty(osEdition))
                {
                    // The stored key uses the casing "OsEdition", which differs from the property
                    // name.
                    osEdition = GetValuesFromSettings("OsEdition", windowsStorageUtility.WmiDynamicContainer);
                }
                return osEdition;
            }
        }

        /// <summary>
        /// OSSKU
        /// </summary>
        public string OSSKU
        {
            get
            {
                if (string.IsNullOrEmpty(osSKU))
                {
                    osSKU = GetValuesFromSettings("OsSKU", windowsStorageUtility.WmiDynamicContainer);
                }
                return osSKU;
            }
        }

        /// <summary>
        /// Storage size
        /// </summary>
        public string StorageSize
        {
            // No cache field, so the non-WMI container is read on every get.
            get { return GetValuesFromSettings("StorageSize", windowsStorageUtility.NonWMIContainer); }
        }

        public List<HardDiskDetailContract> HardDriveDetails
        {
            // Same uncached JSON pattern as GPU, deserializing the stored text into
            // HardDiskDetailContract items on each get.
            get { return JsonConvert.DeserializeObject<List<HardDiskDetailContract>>(GetValuesFromSettings("HardDriveDetails", windowsStorageUtility.WmiDynamicContainer)); }
        }

        /// <summary>
        /// Storage Model
        /// </summary>
        public string StorageModel
        {
            // Uncached read from the non-WMI container.
            get { return GetValuesFromSettings("StorageModel", windowsStorageUtility.NonWMIContainer); }
        }

        /// <summary>
        /// Bios version
        /// </summary>
        public string BiosVersion
        {
            get
            {
                if (string.IsNullOrEmpty(biosVersion))
                {
                    // Read from the WMI dynamic container and cached after the first non-empty
                    // read.
                    biosVersion = GetValuesFromSettings("BiosVersion", windowsStorageUtility.WmiDynamicContainer);
                }
                return biosVersion;
            }
        }

        /// <summary>
        /// AppLaunchCount
        /// </summary>
        public string ApplicationLaunchCount
        {
            get
            {
                if (string.IsNullOrEmpty(applicationLaunchCount))
                {
                    // Kept in LocalSettings as a string that callers convert. Unlike LaunchCount,
                    // the key has no version suffix, so this count carries across package
                    // versions.
                    applicationLaunchCount = GetValuesFromSettings("ApplicationLaunchCount");
                }
                return applicationLaunchCount;
            }
            set
            {
                applicationLaunchCount = value;
                SetValuesToSettings("ApplicationLaunchCount", value);
            }
        }

        /// <summary>
        /// FirstLaunchDate
        /// </summary>
        public string FirstLaunchDate
        {
            get
            {
                if (string.IsNullOrEmpty(firstLaunchDate))
                {
                    // Stored as a string in the default LocalSettings.
                    firstLaunchDate = GetValuesFromSettings("FirstLaunchDate");
                }
                return firstLaunchDate;
            }
            set
            {
                firstLaunchDate = value;
                SetValuesToSettings("FirstLaunchDate", value);
            }
        }

        /// <summary>
        /// Launch count
        /// </summary>
        public string LaunchCount
        {
            get
            {
                if (string.IsNullOrEmpty(launchCount))
                {
                    string key = "LC_" + Package.Current.Id.Version.Major + "." + Package.Current.Id.Version.Minor + "." +
                                 Package.Current.Id.Version.Build + "." + Package.Current.Id.Version.Revision;
                    launchCount = GetValuesFromSettings(key);
                }
                return launchCount;
            }
            set
            {
                launchCount = value;
                // Builds the key in exactly the same format as the getter; the two must stay
                // identical or the value written here will not be found.
                string key = "LC_" + Package.Current.Id.Version.Major + "." + Package.Current.Id.Version.Minor + "." +
                             Package.Current.Id.Version.Build + "." + Package.Current.Id.Version.Revision;
                SetValuesToSettings(key, value);
            }
        }

        /// <summary>
        /// OTP sent
        /// </summary>
        public bool IsOTPSent
        {
            get
            {
                if (isOTPSent == null)
                {
                    string otpKey = "OTP_" + Package.Current.Id.Version.Major + "." + Package.Current.Id.Version.Minor + "." +
                             Package.Current.Id.Version.Build + "." + Package.Current.Id.Version.Revision;
                    // bool.TryParse leaves otpSent false for a missing, empty or unparseable
                    // value. That result is cached, so later changes to the stored flag are not
                    // read again by this instance.
                    bool.TryParse(GetValuesFromSettings(otpKey), out bool otpSent);
                    isOTPSent = otpSent;
                }

                if (!isOTPSent.HasValue)
                {
                    return false;
                }

                return isOTPSent.Value;
            }
            set
            {
                isOTPSent = value;
                string key = "OTP_" + Package.Current.Id.Version.Major + "." + Package.Current.Id.Version.Minor + "." +
                         Package.Current.Id.Version.Build + "." + Package.Current.Id.Version.Revision;
                // value.ToString() writes "True" or "False", which bool.TryParse reads back
                // without regard to case.
                SetValuesToSettings(key, value.ToString());
            }
        }

        /// <summary>
        /// Bridge event status
        /// </summary>
        public string BridgeStatus
        {
            get
            {
                if (string.IsNullOrEmpty(bridgeStatus))
                {
                    // Read-only here, from LocalSettings; nothing in this class writes this key.
                    bridgeStatus = GetValuesFromSettings("BridgeStatus");
                }
                return bridgeStatus;
            }
        }

        /// <summary>
        /// Warranty name
        /// </summary>
        public string WarrantyName
        {
            get
            {
                if (string.IsNullOrEmpty(warrantyName))
                {
                    // Warranty values live in the services container.
                    warrantyName = GetValuesFromSettings("WarrantyName", windowsStorageUtility.ServicesContainer);
                }
                return warrantyName;
            }
            set
            {
                warrantyName = value;
                SetValuesToSettings("WarrantyName", value, windowsStorageUtility.ServicesContainer);
            }
        }

        /// <summary>
        /// Warranty End Date
        /// </summary>
        public string WarrantyEndDate
        {
            get
            {
                if (string.IsNullOrEmpty(warrantyEndDate))
                {
                    // The stored key is all upper case ("WARRANTYENDDATE"), unlike the property
                    // name.
                    warrantyEndDate = GetValuesFromSettings("WARRANTYENDDATE", windowsStorageUtility.ServicesContainer);
                }
                return warrantyEndDate;
            }
            set
            {
                warrantyEndDate = value;
                SetValuesToSettings("WARRANTYENDDATE", value, windowsStorageUtility.ServicesContainer);
            }
        }

        /// <summary>
        /// Is Retail flag
        /// </summary>
        public bool? IsRetailFlag
        {
            get
            {
                if (!isRetailFlag.HasValue)
                {
                    string retailFlagValue = GetValuesFromSettings("RetailFlag");

                    // A missing or empty value returns null without caching, so the flag keeps
                    // being looked up until something is stored. A stored but unparseable value
                    // becomes a cached false.
                    if (string.IsNullOrEmpty(retailFlagValue))
                    {
                        return null;
                    }
                    else
                    {
                        bool.TryParse(retailFlagValue, out bool outValue);
                        isRetailFlag = outValue;
                    }
                }

                return isRetailFlag;
            }

            set
            {
                isRetailFlag = value;
                // Assigning null passes null through value?.ToString() to the write.
                SetValuesToSettings("RetailFlag", value?.ToString());
            }
        }

        /// <summary>
        /// Secure Mode enabled status
        /// </summary>
        public string SecureModeEnabledStatus
        {
            get
            {
                if (string.IsNullOrEmpty(secureModeEnabledStatus))
                {
                    // Stored under the key "S-Mode" in the UWP container.
                    secureModeEnabledStatus = GetValuesFromSettings("S-Mode", windowsStorageUtility.UwpContainer);
                }
                return secureModeEnabledStatus;
            }

            set
            {
                secureModeEnabledStatus = value;
                SetValuesToSettings("S-Mode", value.ToString(), windowsStorageUtility.UwpContainer);
            }
        }

        /// <summary>
        /// IsRegistrationComplete
        /// </summary>
        public bool IsRegistrationComplete
        {
            get
            {
                if (isRegistrationComplete == null)
                {
                    // Same parse-and-cache rule as IsOTPSent: a missing or unparseable
                    // "RegistrationStatus" in LocalSettings is cached as false.
                    bool.TryParse(GetValuesFromSettings("RegistrationStatus"), out bool value);
                    isRegistrationComplete = value;
                }

                if (!isRegistrationComplete.HasValue)
                {
                    return false;
                }

                return isRegistrationComplete.Value;
            }
            set
            {
                isRegistrationComplete = value;
                SetValuesToSettings("RegistrationStatus", value.ToString());
            }
        }

        /// <summary>
        /// Win32AppInstallStatus
        /// </summary>
        public bool Win32AppInstallStatus
        {
            get
            {
                if (win32AppInstallStatus == null)
                {
                    // Missing or unparseable text is cached as false, as in
                    // IsRegistrationComplete.
                    bool.TryParse(GetValuesFromSettings("Win32AppInstallStatus"), out bool value);
                    win32AppInstallStatus = value;
                }

                if (!win32AppInstallStatus.HasValue)
                {
                    return false;
                }

                return win32AppInstallStatus.Value;
            }

            set
            {
                win32AppInstallStatus = value;
                SetValuesToSettings("Win32AppInstallStatus", value.ToString());
            }
        }

        public string AppUpgradeTaskStatus
        {
            get
            {
                if (string.IsNullOrEmpty(appUpgradeTaskStatus))
                {
                    // The key is spelled "AppupgradeStatus" in storage and must be used as it is
                    // to reach values already written.
                    appUpgradeTaskStatus = GetValuesFromSettings("AppupgradeStatus");
                }
                return appUpgradeTaskStatus;
            }
            set
            {
                appUpgradeTaskStatus = value;
                SetValuesToSettings("AppupgradeStatus", value.ToString());
            }
        }

        public string HeartBeatTriggerTime
        {
            get
            {
                if (string.IsNullOrEmpty(heartBeatTriggerTime))
                {
                    // The key is "HeatBeatSendDate", not the property name; keep it to read
                    // existing values.
                    heartBeatTriggerTime = GetValuesFromSettings("HeatBeatSendDate");
                }
                return heartBeatTriggerTime;
            }
            set
            {
                heartBeatTriggerTime = value;
                SetValuesToSettings("HeatBeatSendDate", value.ToString());
            }
        }

        public string RegVer
        {
            get
            {
                if (string.IsNullOrEmpty(regVer))
                {
                    // Stored as plain text in LocalSettings and cached after the first non-empty
                    // read.
                    regVer = GetValuesFromSettings("RegVer");
                }
                return regVer;
            }
            set
            {
                regVer = value;
                SetValuesToSettings("RegVer", value);
            }
        }

        public int TnTDisplayIndex
        {
            get
            {
                if (tnTDisplayIndex == null)
                {
                    // TnTIndex lives in the services container. An empty or missing value gives 0.
                    // Otherwise int.TryParse sets outValue, and on failure it writes 0 over the
                    // initial 1, so "3" gives 3 and "abc" gives 0. The result is cached for this
                    // instance.
                    string index = GetValuesFromSettings("TnTIndex", windowsStorageUtility.ServicesContainer);
                    if (string.IsNullOrEmpty(index))
                    {
                        tnTDisplayIndex = 0;
                    }
                    else
                    {
                        int outValue = 1;
                        int.TryParse(index, out outValue);
                        tnTDisplayIndex = outValue;
                    }
                }

                if (!tnTDisplayIndex.HasValue)
                {
                    return 1;
                }

                return tnTDisplayIndex.Value;
            }

            set
            {
                tnTDisplayIndex = value;
                SetValuesToSettings("TnTIndex", value.ToString(), windowsStorageUtility.ServicesContainer);
            }
        }

        public string MigrationState
        {
            get
            {
                if (string.IsNullOrEmpty(migrationState))
                {
                    // Plain LocalSettings string, cached after the first non-empty read.
                    migrationState = GetValuesFromSettings("MigrationState");
                }
                return migrationState;
            }
            set
            {
                migrationState = value;
                SetValuesToSettings("MigrationState", value);
            }
        }

        public string InitialSModeStatus
        {
            get
            {
                if (string.IsNullOrEmpty(initialSModeStatus))
                {
                    // Key "Initial-SModeStatus" in LocalSettings, separate from the "S-Mode" key
                    // in the UWP container.
                    initialSModeStatus = GetValuesFromSettings("Initial-SModeStatus");
                }
                return initialSModeStatus;
            }
            set
            {
                initialSModeStatus = value;
                SetValuesToSettings("Initial-SModeStatus", value);
            }
        }

        public string ServiceWorkflowState
        {
            // Not cached: the assignment refreshes the field from storage on every get, so writes
            // made by other code are always seen.
            get { return serviceWorkflowState = GetValuesFromSettings("ServiceWorkflowState"); }
            set
            {
                serviceWorkflowState = value;
                SetValuesToSettings("ServiceWorkflowState", value);
            }
        }


        public bool IsPreLaunchActivated
        {
            get
            {
                // Reads storage on every get; a missing or unparseable value returns false.
                bool.TryParse(GetValuesFromSettings("IsPreLaunchActivated"), out bool value);
                return value;
            }
            set
            {
                isPreLaunchActivated = value;
                SetValuesToSettings("IsPreLaunchActivated", value.ToString());
            }
        }

        public string FusionServiceLink
        {
            get
            {
                if (string.IsNullOrEmpty(fusionServiceLink))
                {
                    // Plain LocalSettings string, cached after the first non-empty read.
                    fusionServiceLink = GetValuesFromSettings("FusionServiceLink");
                }
                return fusionServiceLink;
            }
            set
            {
                fusionServiceLink = value;
                SetValuesToSettings("FusionServiceLink", value);
            }
        }

        public DateTime? WalkAwaySnoozeEndTime
        {
            get
            {
                string snoozeEndTime = GetValuesFromSettings("WalkAwaySnoozeEndTime");

                // Empty values and the "NULL" marker written by the setter both fail this test and
                // give null. A stored date is read with DateTime.TryParse in the current culture,
                // just as the setter wrote it with ToString.
                if (string.IsNullOrEmpty(snoozeEndTime) == false && DateTime.TryParse(snoozeEndTime, out DateTime outValue))
                {
                    walkAwaySnoozeEndTime = outValue;
                }
                else
                {
                    walkAwaySnoozeEndTime = null;
                }

                return walkAwaySnoozeEndTime;
            }
            // Null is stored as the text "NULL" rather than removing the key. If the stored value
            // is null or empty, SetValuesToSettings also treats it as "NULL", so clearing a snooze
            // that was never set writes nothing.
            set { SetValuesToSettings("WalkAwaySnoozeEndTime", value == null ? "NULL" : value.ToString()); }
        }

        public bool IsWalkAwayLockOn
        {
            get
            {
                // Uncached: parses the stored text on each get, and missing or unparseable text
                // gives false.
                bool.TryParse(GetValuesFromSettings("IsWalkAwayLockOn"), out isWalkAwayLockOn);
                return isWalkAwayLockOn;
            }

            set { SetValuesToSettings("IsWalkAwayLockOn", value.ToString()); }
        }

        public string WalkAwayLockTime
        {
            get
            {
                // Uncached; returns whatever string is stored, or an empty string if the key is
                // absent.
                walkAwayLockTime = GetValuesFromSettings("WalkAwayLockTime");
                return walkAwayLockTime;
            }

            set { SetValuesToSettings("WalkAwayLockTime", value); }
        }

        public bool IsPresenceDetectionOnBoardingCompleted
        {
            get
            {
                // Same uncached parse as IsWalkAwayLockOn.
                bool.TryParse(GetValuesFromSettings("IsPresenceDetectionOnBoardingCompleted"), out isPresenceDetectionOnBoardingCompleted);
                return isPresenceDetectionOnBoardingCompleted;
            }

            set { SetValuesToSettings("IsPresenceDetectionOnBoardingCompleted", value.ToString()); }
        }

        public bool IsLookAwayDetectOn
        {
            get
            {
                // Same uncached parse as IsWalkAwayLockOn.
                bool.TryParse(GetValuesFromSettings("IsLookAwayDetectOn"), out isLookAwayDetectOn);
                return isLookAwayDetectOn;
            }

            set { SetValuesToSettings("IsLookAwayDetectOn", value.ToString()); }
        }

        public bool IsWakeOnApproachOn
        {
            get
            {
                // Same uncached parse as IsWalkAwayLockOn.
                bool.TryParse(GetValuesFromSettings("IsWakeOnApproachOn"), out isWakeOnApproachOn);
                return isWakeOnApproachOn;
            }

            set { SetValuesToSettings("IsWakeOnApproachOn", value.ToString()); }
        }

        public string ToastId
        {
            get
            {
                // Uncached; each get returns the current stored toast id.
                toastId = GetValuesFromSettings("ToastId");
                return toastId;
            }

            set { SetValuesToSettings("ToastId", value); }
        }

        public bool IsPresenceDetectionOn
        {
            get
            {
                // Same uncached parse as IsWalkAwayLockOn.
                bool.TryParse(GetValuesFromSettings("IsPresenceDetectionOn"), out isPresenceDetectionOn);
                return isPresenceDetectionOn;
            }

            set { SetValuesToSettings("IsPresenceDetectionOn", value.ToString()); }
        }

        public bool IsExternalMonitorPreferencesEnabled
        {
            get
            {
                // Same uncached parse as IsWalkAwayLockOn.
                bool.TryParse(GetValuesFromSettings("IsExternalMonitorPreferencesEnabled"), out isExternalMonitorPreferencesEnabled);
                return isExternalMonitorPreferencesEnabled;
            }

            set { SetValuesToSettings("IsExternalMonitorPreferencesEnabled", value.ToString()); }
        }
        #endregion

        #region Local settings Methods
        /// <summary>
        /// Remove a specific key value from settings
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool RemoveKeyFromSettings(string key)
        {
            // Only the non-WMI container is searched; keys in LocalSettings or any other container
            // are not removed by this method.
            return RemoveFromSettings(key, windowsStorageUtility.NonWMIContainer);
        }

        /// <summary>
        /// GetAppVer
        /// </summary>
        /// <param name="dataContainer"></param>
        /// <returns></returns>
        public string GetAppVer(ApplicationDataContainer dataContainer = null)
        {
            string appVer = string.Empty;
            dataContainer = dataContainer ?? windowsStorageUtility.LocalSettings;
            // Takes the first key containing "LC_", which is the versioned launch-count key
            // written by LaunchCount. When keys exist for several versions, the first one
            // enumerated is used.
            appVer = dataContainer.Values.Keys.Where(key => key.Contains("LC_")).FirstOrDefault();

            if (string.IsNullOrEmpty(appVer) || (appVer.Split('_').Length != 2))
            {
                return string.Empty;
            }

            return appVer.Split('_')[1];
        }

        /// <summary>
        /// GetValuesFromSettings
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetValuesFromSettings(string key, ApplicationDataContainer dataContainer = null)
        {
            // A null container means the default LocalSettings. An unnamed container is labelled
            // "Localsettings" in the logs.
            dataContainer = dataContainer ?? windowsStorageUtility.LocalSettings;
            var containerName = string.IsNullOrEmpty(dataContainer.Name) ? "Localsettings" : dataContainer.Name;
            if (dataContainer.Values.ContainsKey(key))
            {
                // The as-cast makes a stored non-string value come back as null, while a missing
                // key gives string.Empty below. Cached getters treat both as "not loaded". The
                // value found is logged in full at debug level.
                var result = dataContainer.Values[key] as string;
                log.Debug(ClassName, "{0}", string.Format("{0} - {1}: {2}", containerName, key, result));
                return result;
            }

            log.Debug(ClassName, $"{containerName}: Unable to find the {key} key in the container");
            return string.Empty;
        }

        /// <summary>
        /// SetValuesToSettings
        /// </summary>
        /// <param name="key"></param>
        public void SetValuesToSettings(string key, string value, ApplicationDataContainer dataContainer = null)
        {
            dataContainer = dataContainer ?? windowsStorageUtility.LocalSettings;
            // The current value is read first so that an unchanged value is not rewritten. A
            // non-string entry becomes null here.
            string oldValue = dataContainer.Values[key] as string;
            string containerName = string.IsNullOrEmpty(dataContainer.Name) ? "Localsettings" : dataContainer.Name;
            // Null or empty old values are normalised to "NULL", so writing the literal "NULL"
            // over an empty value does nothing. For example, WalkAwaySnoozeEndTime = null on a
            // store with no value writes nothing.
            oldValue = string.IsNullOrEmpty(oldValue) ? "NULL" : oldValue;
            // string.Equals is ordinal and case-sensitive, so replacing "True" with "true" is
            // still written.
            if (string.Equals(oldValue, value))
            {
                log.Debug(ClassName, "{0}", string.Format("Container is not Updated as values are same", containerName, key, oldValue));
                return;
            }
            dataContainer.Values[key] = value;
            // The debug log records the key together with the old and new values.
            log.Debug(ClassName, "{0}", string.Format("Updated {0} - {1} to {2}", key, oldValue, value));
        }


        /// <summary>
        /// Remove from LocalSettings
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool RemoveFromSettings(string key, ApplicationDataContainer dataContainer = null)
        {
            dataContainer = dataContainer ?? windowsStorageUtility.LocalSettings;
            string containerName = string.IsNullOrEmpty(dataContainer.Name) ? "Localsettings" : dataContainer.Name;
            // Checks for the key first, so a missing key logs and returns false without calling
            // Remove. Otherwise it returns whatever Remove reports.
            if (dataContainer.Values.ContainsKey(key))
            {
                var result = dataContainer.Values.Remove(key);
                log.Debug(ClassName, "{0}", "Removed " + key + " from settings");
                return result;
            }

            log.Debug(ClassName, $"{containerName}: Unable to find the {key} key in the container");
            return false;
        }
        #endregion
    }
}
