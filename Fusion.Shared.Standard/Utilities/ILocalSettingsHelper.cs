using Fusion.Shared.Standard.Contracts;
using System;
using System.Collections.Generic;
using Windows.Storage;

namespace Fusion.Shared.Standard.Utilities
{
    /// <summary>
    /// Defines the methods for getting and setting a custom object value
    /// </summary>
    public interface ILocalSettingsHelper
    {
        #region Hardware properties

        ///<summary>
        /// Gets the device service Id(serviceTag/UUID)
        ///</summary>
        /// <returns>string</returns>
        string ServiceTag { get; }

        /// <summary>
        /// Gets and sets the First name(string)
        /// </summary>
        /// <value>string</value>
        string FirstName { get; set; }

        /// <summary>
        /// Gets and sets the manufacturer
        /// </summary>
        /// <value>string</value>
        string Manufacturer { get; set; }

        /// <summary>
        /// Gets and sets the DAID
        /// </summary>
        /// <value>string</value>
        string DAID { get; set; }

        /// <summary>
        /// Gets the device express service code
        /// </summary>
        /// <value>string</value>
        string ExpressServiceCode { get; }

        /// <summary>
        /// Gets the device BIOS ID
        /// </summary>
        /// <value>string</value>
        string BiosID { get; }

        /// <summary>
        /// Gets the device form factor
        /// </summary>
        /// <value>string</value>
        string FormFactor { get; }

        /// <summary>
        /// Gets and sets the screen type
        /// </summary>
        /// <value>string</value>
        string ScreenType { get; set; }

        /// <summary>
        /// Gets and sets the started from Dbx Status
        /// </summary>
        /// <value>string</value>
        string DbxSplash { get; set; }

        /// <summary>
        /// Gets the OOBE date
        /// </summary>
        /// <value>string</value>
        string OOBEDate { get; }
        ///<summary>
        /// Gets and sets the device LOB
        ///</summary>
        /// <returns>string</returns>
        string LOB { get; set; }

        /// <summary>
        /// Sets the Bridge Parameter.
        /// </summary>
        /// <value>string</value>
        string BridgeParameter { set; }

        /// <summary>
        /// Gets and sets the device Model
        /// </summary>
        /// <value>string</value>
        string Model { get; set; }

        /// <summary>
        /// Gets and sets the device Region
        /// </summary>
        /// <value>string</value>
        string Region { get; set; }

        /// <summary>
        /// Gets the device CPU name
        /// </summary>
        /// <value>string</value>
        string CPUName { get; }

        /// <summary>
        /// Gets the GPU Collection 
        /// </summary>
        /// <value>list of string</value>
        List<string> GPU { get; }

        /// <summary>
        /// Gets the device RAM Size
        /// </summary>
        /// <value>string</value>
        string RAMSize { get; }

        /// <summary>
        /// Gets and sets the OsVersion
        /// </summary>
        /// <value>string</value>
        string OSVersion { get; set; }

        /// <summary>
        /// Gets and sets the fusion locale.
        /// </summary>
        /// <value>The fusion locale.</value>
        string FusionLocale { get; set; }

        /// <summary>
        /// Gets and sets the device Language
        /// </summary>
        /// <value>string</value>
        string Language { get; set; }

        /// <summary>
        /// Gets and sets the device Locale
        /// </summary>
        /// <value>string</value>
        string Locale { get; set; }

        /// <summary>
        /// Gets and sets the Lid Information
        /// </summary>
        /// <value>string</value>
        string Lid { get; set; }

        /// <summary>
        /// Gets the device GeoID
        /// </summary>
        /// <value>string</value>
        string GeoID { get; }

        /// <summary>
        /// Gets the device OS Edition
        /// </summary>
        /// <value>string</value>
        string OSEdition { get; }

        /// <summary>
        /// Gets the device OS SKU
        /// </summary>
        /// <value>string</value>
        string OSSKU { get; }

        /// <summary>
        /// Gets the device storage available
        /// </summary>
        /// <value>string</value>
        string StorageSize { get; }

        /// <summary>
        /// Gets the device hard drive details
        /// </summary>
        /// <value>list of hard disk details</value>
        List<HardDiskDetailContract> HardDriveDetails { get; }

        /// <summary>
        /// Gets the device storage model id
        /// </summary>
        /// <value>string</value>
        string StorageModel { get; }

        /// <summary>
        /// Gets the device bios version
        /// </summary>
        /// <value>string</value>
        string BiosVersion { get; }

        /// <summary>
        /// Gets and sets the Application launch count.
        /// </summary>
        /// <value>string</value>
        string ApplicationLaunchCount { get; set; }

        /// <summary>
        /// Gets and sets the First launch Date.
        /// </summary>
        /// <value>string</value>
        string FirstLaunchDate { get; set; }

        /// <summary>
        /// Gets and sets the launch count.
        /// </summary>
        string LaunchCount { get; set; }

        /// <summary>
        /// Gets a value indicating whether [is OTP sent].
        /// </summary>
        /// <value><c>true</c> if [is OTP sent]; otherwise, <c>false</c>.</value>
        bool IsOTPSent { get; set; }

        /// <summary>
        /// Gets the Bridge Status.
        /// </summary>
        /// <value>string</value>
        string BridgeStatus { get; }

        /// <summary>
        /// Gets and sets the warranty name.
        /// </summary>
        /// <value>string</value>
        string WarrantyName { get; set; }

        /// <summary>
        /// Gets and sets the warranty end date.
        /// </summary>
        /// <value>string</value>
        string WarrantyEndDate { get; set; }

        /// <summary>
        /// Gets or sets RetailFlag.
        /// </summary>
        bool? IsRetailFlag { get; set; }

        /// <summary>
        /// Gets and sets the Secure Mode Enabled status.
        /// </summary>
        string SecureModeEnabledStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is registration complete.
        /// </summary>
        /// <value>true if this instance is registration complete; otherwise, false.</value>
        bool IsRegistrationComplete { get; set; }

        /// <summary>
        /// Gets and sets the Whether App Upgrade Task Is Scheduled or not for given user
        /// </summary>
        string AppUpgradeTaskStatus { get; set; }

        /// <summary>
        ///   Gets and sets the HeartBeat Event TriggerTime
        /// </summary>
        string HeartBeatTriggerTime { get; set; }

        /// <summary>
        /// Gets and set the registration version i.e success or old
        /// </summary>
        string RegVer { get; set; }

        /// <summary>
        /// Gets and set the TnT Display Index to fetch TnTs in Order
        /// </summary>
        int TnTDisplayIndex { get; set; }

        /// <summary>
        /// Gets and sets the Migration state.
        /// </summary>
        string MigrationState { get; set; }

        /// <summary>
        /// Gets and sets the Initial SMode status.
        /// </summary>
        string InitialSModeStatus { get; set; }

        /// <summary>
        /// Gets and sets the Initial ServiceWorkflowState
        /// </summary>
        string ServiceWorkflowState { get; set; }

        /// <summary>
        /// Stored in local settings, so the value persists between launches.
        /// </summary>
        bool IsPreLaunchActivated { get; set; }

        /// <summary>
        /// Gets and sets the FusionServiceLink status.
        /// </summary>
        string FusionServiceLink { get; set; }

        /// <summary>
        /// Gets and sets the Win32AppInstallStatus status.
        /// </summary>
        bool Win32AppInstallStatus { get; set; }

        /// <summary>
        /// Gets and sets the WalkAwaySnoozeEndTime status.
        /// </summary>
        DateTime? WalkAwaySnoozeEndTime { get; set; }

        /// <summary>
        /// Gets and sets the IsWalkAwayLockOn.
        /// </summary>
        bool IsWalkAwayLockOn { get; set; }

        /// <summary>
        /// Gets and sets the WalkAwayLockTime.
        /// </summary>
        string WalkAwayLockTime { get; set; }
        /// <summary>
        /// The settings below have no doc comments. They persist presence detection and monitor
        /// preferences across launches.
        /// </summary>
        bool IsPresenceDetectionOnBoardingCompleted { get; set; }
        bool IsLookAwayDetectOn { get; set; }
        bool IsWakeOnApproachOn { get; set; }
        /// <summary>
        /// Identifier of the toast last shown for presence detection.
        /// </summary>
        string ToastId { get; set; }
        bool IsPresenceDetectionOn { get; set; }
        bool IsExternalMonitorPreferencesEnabled { get; set; }
        #endregion Hardware properties

        /// <summary>
        /// Gets the build version of the application from Local folder
        /// </summary>
        /// <returns>appver</returns>
        string GetAppVer(ApplicationDataContainer dataContainer = null);

        /// <summary>
        /// Removes the key from settings.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        bool RemoveKeyFromSettings(string key);

        /// <summary>
        /// Gets the settings custom values from settings Container.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        string GetValuesFromSettings(string key, ApplicationDataContainer dataContainer = null);

        /// <summary>
        /// Sets the settings custom values.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        void SetValuesToSettings(string key, string value, ApplicationDataContainer dataContainer = null);
    }
}
