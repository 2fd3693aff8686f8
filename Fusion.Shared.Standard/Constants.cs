namespace Fusion.Shared.Standard
{
    /// <summary>
    /// Class that contains all the constants used across the Shared library
    /// </summary>
    class Constants
    {
        /// <summary>
        /// Common format string that will be returned by HmacHelper class.
        /// </summary>
        public const string HMAC_HELPER_STRING_APPEND_TEXT = "{0}={1}|";

        /// <summary>
        /// Gets Network status string to get connected Status.
        /// </summary>
        public const string NETWORK_STATUS_CONNECTED = "Network Connected.";

        /// <summary>
        ///  Defines the NEWORK_STATUS_NOT_CONNECTED Status.
        /// </summary>
        public const string NETWORK_STATUS_NOT_CONNECTED = "Network Disconnected.";

        /// <summary>
        /// Gets the version of the OS. This variable is mainly used in InApp Config.
        /// </summary>
        public const string OS_VERSION = "OSVer";

        /// <summary>
        /// Gets the Application Version.
        /// </summary>
        public const string APPLICATION_VERSION = "AppVersion";

        /// <summary>
        /// Gets the system service Tag.
        /// </summary>
        public const string SERVICE_TAG = "ServiceTag";

        /// <summary>
        /// Gets the LOB value used in logging.
        /// </summary>
        public const string LOB = "LOB";

        /// <summary>
        /// Gets the PN value used in logging.
        /// </summary>
        public const string MODEL = "PN";

        /// <summary>
        /// Message to be sent to Stannum as payload eventually with eventname as Message Example :Message = This is stannum
        /// </summary>
        public const string STANNUM_EVENT_MESSAGE = "Message";

        /// <summary>
        /// Fusion Locale to be sent as part of stannum payload upon occurance of handled / unhandler / crash exceptions.
        /// </summary>
        public const string FUSION_LOCALE = "Fusion Locale";

        /// <summary>
        /// Gets the LogStackTrace to be captured in logs.
        /// </summary>
        public const string LOG_STACKTRACE = "Stack Trace";

        /// <summary>
        /// Gets the inner exception to be captured in logs.
        /// </summary>
        public const string LOG_INNER_EXCEPTION = "Inner Exception";

        /// <summary>
        /// Gets container with the key Services_Container
        /// </summary>
        public const string SERVICES_CONTAINER = "Services_Container";

        /// <summary>
        /// Gets container with the key WMIDynamicContainer .
        /// </summary>
        public const string WMI_DYNAMIC_CONTAINER = "WMIDynamicContainer";

        /// <summary>
        /// Gets container with the key UWPContainer .
        /// </summary>
        public const string UWP_CONTAINER = "UWPContainer";

        /// <summary>
        /// Gets container with the key "NonWMIContainer."
        /// </summary>
        public const string NON_WMI_CONTAINER = "NonWMIContainer";

        /// <summary>
        /// Gets container with the key "WMIStaticContainer".
        /// </summary>
        public const string WMI_STATIC_CONTAINER = "WMIStaticContainer";

        /// <summary>
        /// Gets container with the key "GPU".
        /// </summary>
        public const string GPU_FRIENDLY_NAME = "GPU";

        /// <summary>
        /// Gets container with the key "HeatBeatSendDate".
        /// </summary>
        public const string HEART_BEAT_EVENT_SEND_DATE = "HeatBeatSendDate";

        /// <summary>
        /// Gets language based on region.
        /// </summary>
        public const string LANGUAGE = "Language";

        /// <summary>
        /// Gets the region.
        /// </summary>
        public const string REGION = "Region";

        /// <summary>
        /// Gets the GeoID.
        /// </summary>
        public const string GEOID = "GeoID";

        /// <summary>
        /// Gets OS Edition value from WMI.
        /// </summary>
        public const string OS_SKU = "OsSKU";

        /// <summary>
        /// Gets ApplicationLaunchCount.
        /// </summary>
        public const string APPLICATION_LAUNCH_COUNT = "ApplicationLaunchCount";

        /// <summary>
        /// Gets the StorageSize.
        /// </summary>
        public const string STORAGE_SIZE = "StorageSize";

        /// <summary>
        /// Gets the StorageType details.
        /// </summary>
        public const string HARD_DRIVE_DETAILS = "HardDriveDetails";

        /// <summary>
        /// Gets the storage model.
        /// </summary>
        public const string STORAGE_MODEL = "StorageModel";

        /// <summary>
        /// Flag value for OTP has been sent.
        /// </summary>
        public const string OTP_SENT_FLAG = "True";

        /// <summary>
        /// Flag value for OTP has not been sent.
        /// </summary>
        public const string OTP_NOT_SENT_FLAG = "False";

        /// <summary>
        /// Gets the Bridge Status.
        /// </summary>
        public const string BRIDGE_STATUS = "BridgeStatus";

        /// <summary>
        /// Gets the Bridge Status for AppServie.
        /// </summary>
        public const string APP_SERVICE_BRIDGE_STATUS = "AppServiceBridgeStatus";

        /// <summary>
        /// Gets WarrantyName.
        /// </summary>
        public const string WARRANTY_NAME = "WarrantyName";

        /// <summary>
        /// Gets the Registration Status.
        /// </summary>
        public const string REGISTRATION_STATUS = "RegistrationStatus";

        /// <summary>
        /// Gets the App Installation Status.
        /// </summary>
        public const string WIN32_APP_INSTALL_STATUS = "Win32AppInstallStatus";

        /// <summary>
        /// Gets the Application Upgrade Process status.
        /// </summary>
        public const string APP_UPGRADE_PROCESS = "AppupgradeStatus";

        /// <summary>
        /// Gets IsRetail flag.
        /// </summary>
        public const string IS_RETAIL_FLAG = "RetailFlag";

        /// <summary>
        /// Gets to know if the Secure mode is enabled or disabled.
        /// </summary>
        public const string SECURE_MODE_ENABLED = "S-Mode";

        /// <summary>
        /// It indicates the LID string has "- S mode" suffix
        /// </summary>
        public const string S_MODE = "- S mode";

        /// <summary>
        /// Gets the flag to know if MSA can be skipped or not.
        /// </summary>
        public const string IS_SKIP_MSA = "IsMSA";

        /// <summary>
        /// Gets the Registration Version of the Fusion app.
        /// </summary>
        public const string REGISTRATION_VERSION = "RegVer";

        /// <summary>
        /// Gets the status of the OOBE Registration.
        /// </summary>
        public const string MIGRATION_STATE = "MigrationState";

        /// <summary>
        /// Gets the initial SMode status.
        /// </summary>
        public const string INITIALSMODESTATUS = "Initial-SModeStatus";

        /// <summary>
        /// Gets the "Localsettings" container.
        /// </summary>
        public const string DEFAULT_CONTAINER = "Localsettings";

        /// <summary>
        /// Gets the log format in which the log should be saved.
        /// </summary>
        public const string DEBUG_LOG_FORMAT = "{0} - {1}: {2}";

        /// <summary>
        /// Gets the string for unable to find the key in the container format.
        /// </summary>
        public const string KEY_NOT_FOUND_LOG_FORMAT = "{0}: Unable to find the {1} key in the container";

        /// <summary>
        /// Gets the value for container not updated due to similar values exist.
        /// </summary>
        public const string CONTAINER_NOUPDATE_LOG_FORMAT = "Container is not Updated as values are same";

        /// <summary>
        /// Gets the Updated value format.
        /// </summary>
        public const string UPDATED_VALUE_LOG_FORMAT = "Updated {0} - {1} to {2}";

        /// <summary>
        /// Gets the TnTINdex value.
        /// </summary>
        public const string TNT_INDEX = "TnTIndex";

        /// <summary>
        /// Gets the Warranty end date.
        /// </summary>
        public const string WARRANTY_END_DATE = "WARRANTYENDDATE";

        /// <summary>
        /// Gets the screen type.
        /// </summary>
        public const string SCREEN_TYPE_TEXT = "SCREENTYPE";

        /// <summary>
        /// Gets the RAM Size text.
        /// </summary>
        public const string RAM_SIZE_TEXT = "RAMSIZE";

        /// <summary>
        /// Gets the screentype.
        /// </summary>
        public const string SCREEN_TYPE = "ScreenType";

        /// <summary>
        /// Gets the user's first name.
        /// </summary>
        public const string FIRST_NAME = "FN";

        /// <summary>
        /// Gets the Manufacturer.
        /// </summary>
        public const string MANUFACTURER = "Manufacturer";

        /// <summary>
        /// Gets the DAID.
        /// </summary>
        public const string DAID = "DAID";

        /// <summary>
        /// Gets the ExpressServiceCode.
        /// </summary>
        public const string EXPRESS_SERVICE_CODE = "ExpressServiceCode";

        /// <summary>
        /// Gets the BIOSID.
        /// </summary>
        public const string BIOS_ID = "BiosID";

        /// <summary>
        /// Gets the FormFactor.
        /// </summary>
        public const string FORM_FACTOR = "FormFactor";

        /// <summary>
        /// Gets the splash image.
        /// </summary>
        public const string DBX_SPLASH = "dbx_splash";

        /// <summary>
        /// Gets the OOBE Date.
        /// </summary>
        public const string OOBE_DATE = "OOBEDate";

        /// <summary>
        /// Gets the Bridge parameter.
        /// </summary>
        public const string BRIDGE_PARAMETER = "BridgeParameter";

        /// <summary>
        /// Gets the RAM Size.
        /// </summary>
        public const string RAM_SIZE = "RAMSize";

        /// <summary>
        /// Gets the CPU friendly name.
        /// </summary>
        public const string CPU_FRIENDLY_NAME = "CPUName";

        /// <summary>
        /// Gets the locale.
        /// </summary>
        public const string LOCALE = "Locale";

        /// <summary>
        /// Gets the LID.
        /// </summary>
        public const string LID = "Lid";

        /// <summary>
        /// Gets the OS Edition.
        /// </summary>
        public const string OS_EDITION = "OsEdition";

        /// <summary>
        /// Gets the BiosVersion.
        /// </summary>
        public const string BIOS_VERSION = "BiosVersion";

        /// <summary>
        /// Gets the first launch date.
        /// </summary>
        public const string FIRST_LAUNCH_DATE = "FirstLaunchDate";

        /// <summary>
        /// Gets the Geo ID.
        /// </summary>
        public const string GEO_ID = "GeoId";

        /// <summary>
        /// Gets the OSSKU.
        /// </summary>
        public const string OSSKU = "OSSku";

        /// <summary>
        /// Gets the EventType for platinum.
        /// </summary>
        public const string EVENT_TYPE = "ET";

        /// <summary>
        /// Gets the EventValue for platinum.
        /// </summary>
        public const string EVENT_VALUE = "EV";

        /// <summary>
        /// Gets the event created Time
        /// </summary>
        public const string EVENT_CREATED_UTC = "TS";

        /// <summary>
        /// Gets OS Language.
        /// </summary>
        public const string OS_LANGUAGE = "LC";

        /// <summary>
        /// Gets the OOBE Completion Date.
        /// </summary>
        public const string OOBE_COMPLETION_DATE = "OCD";

        /// <summary>
        /// Gets the Device Application Id "DAID".
        /// </summary>
        public const string DEVICE_APPLICATION_ID = "DAID";

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        public const string SERIAL_NUMBER = "SN";

        /// <summary>
        /// Gets the key for Service Tag to be sent as part of PLA event.
        /// </summary>
        public const string PLA_SERVICE_TAG = "ST";

        /// <summary>
        /// Gets the key for Manufacturer to be sent as part of PLA event.
        /// </summary>
        public const string PLA_MANUFACTURER = "MFR";


        /// <summary>
        /// Key to store service ToT workflow state
        /// </summary>
        public const string SERVICE_WORKFLOW_STATE = "ServiceWorkflowState";


        /// <summary>
        /// Key to know if pre launch prompt has done its job
        /// </summary>
        public const string IS_PRE_LAUNCH_ACTIVATED = "IsPreLaunchActivated";

        /// <summary>
        /// Key name for a stored service link value. Like the other keys, the text is the lookup
        /// key itself, so renaming it loses access to values saved under the old name.
        /// </summary>
        public const string FUSION_SERVICE_LINK = "FusionServiceLink";



        /// <summary>
        /// Gets constant value for action
        /// </summary>
        public const string ACTION_TAG_NAME = "action";

        /// <summary>
        /// Gets constant value for toast
        /// </summary>
        public const string TOAST_TAG_NAME = "toast";
        /// <summary>
        /// Gets constant value for id
        /// </summary>
        public const string ID_ATTRIBUTE_NAME = "id";

        /// <summary>
        /// Gets constant value for launch
        /// </summary>
        public const string LAUNCH_ATTRIBUTE_NAME = "launch";

        /// <summary>
        /// Gets constant value for arguments
        /// </summary>
        public const string ARGUMENT_ATTRIBUTE_NAME = "arguments";

        /// <summary>
        /// Gets constant value for friendlyname attribute
        /// </summary>
        public const string FRIENDLY_NAME_ATTRIBUTE = "friendlyname";

        /// <summary>
        /// Represents Reminder
        /// </summary>
        public const string REMINDER_VALUE = "Reminder";

        /// <summary>
        /// Represents Snooze
        /// </summary>
        public const string SNOOZE_VALUE = "Snooze";

        /// <summary>
        /// Represents Toast notification sent successfully
        /// </summary>
        public const string TOAST_NOTIFICATION_SENT = "Toast Notification Sent Successfully";

        /// <summary>
        /// Represents Failed to show toast Notification
        /// </summary>
        public const string FAILED_TO_SHOW_TOAST_NOTIFICATION = "Failed to show toast Notification.";

        /// <summary>
        /// Represents Toast xml is null or empty
        /// </summary>
        public const string TOAST_XML_IS_NULL_OR_EMPTY = "Toast xml is null or empty.";

        /// <summary>
        /// Represents State of the toast notification
        /// </summary>
        public const string STATE_OF_THE_TOAST = "State of the toast notification";

        /// <summary>
        /// Represents Active State of the toast
        /// </summary>
        public const string ACTIVE_STATE_OF_THE_TOAST = "Active";

        /// <summary>
        /// Represents Deleted State of the toast
        /// </summary>
        public const string DELETED_STATE_OF_THE_TOAST = "Deleted";

        /// <summary>
        /// Represents Dismissed State of the toast
        /// </summary>
        public const string DISMISSED_STATE_OF_THE_TOAST = "Dismissed";

        /// <summary>
        /// Represents Exception in Toast manager
        /// </summary>
        public const string EXCEPTION_IN_TOAST_MANAGER = "Exception in Toast manager.";

        /// <summary>
        /// Represents Exception while parsing toast xml
        /// </summary>
        public const string EXCEPTION_WHILE_PARSING_TOAST_XML = "Exception while parsing toast xml.";

        /// <summary>
        /// Represents Exception and stack trace
        /// </summary>
        public const string EXCEPTION_MESSAGE = "Exception and stack trace";

        /// <summary>
        /// Represents Inner Exception
        /// </summary>
        public const string INNER_EXCEPTION = "Inner Exception:";


        /// <summary>
        /// Represents Stacktrace
        /// </summary>
        public const string STACK_TRACE = "Stacktrace";

        /// <summary>
        /// JSON content type
        /// </summary>
        public const string PLATINUM_HELPER_CONTENT_TYPE = "application/json";

        /// <summary>
        /// Logged when a complex telemetry event fails to send. It is the counterpart of
        /// COMPLEXEVENT_SENT_MESSAGE.
        /// </summary>
        public const string COMPLEXEVENT_ERROR_MESSAGE = "Error while Sending Complex Telemetry event";

        /// <summary>
        /// Error message to be logged if sending an event to platinum fails
        /// </summary>
        public const string PLATINUM_ERROR_MESSAGE = "Error while Sending event to Platinum";

        /// <summary>
        /// Error message of API response failure
        /// </summary>
        public const string RESPONSE_FAILURE_MESSAGE = "Unable to sent event Sucessfully";

        /// <summary>
        /// Message to be sent when the event send successfully
        /// </summary>
        public const string EVENT_SENT_MESSAGE = "Event sent to platinum Successfully";

        /// <summary>
        /// Generating Token Error message
        /// </summary>
        public const string GENERATE_TOKEN_ERROR_MESSAGE = "Error while generating telemetry token";

        /// <summary>
        /// Message to be logged if platinum message sent
        /// </summary>
        public const string COMPLEXEVENT_SENT_MESSAGE = "Complex Event Message sent";

        /// <summary>
        /// Logged when a metric telemetry event fails to send. It is the counterpart of
        /// METRIC_EVENT_SENT_MESSAGE.
        /// </summary>
        public const string METRIC_EVENT_ERROR_MESSAGE = "Error while Sending Metric Telemetry event";

        /// <summary>
        /// Message to be logged if platinum message sent
        /// </summary>
        public const string METRIC_EVENT_SENT_MESSAGE = "Metric Event Message sent";

        /// <summary>
        /// Message format to be logged if normal Logevent message sent
        /// </summary>
        public const string LOG_EVENT_SENT_MESSAGE = "Message sent, EventTag";

        /// <summary>
        /// LogEvent exception
        /// </summary>
        public const string LOG_EVENT_ERROR_MESSAGE = "Error while Sending Log Telemetry event";

        /// <summary>
        /// EventName used in Telemetry
        /// </summary>
        public const string LOG_EVENT_TAG = "EventTag";

        /// <summary>
        /// EventValue used in telemetry
        /// </summary>
        public const string LOG_EVENT_VALUE = "EventValue";

        /// <summary>
        /// Event name of LogComplexEvent in telemetry
        /// </summary>
        public const string LOG_COMPLEX_EVENT = "LogComplexEvent";

        /// <summary>
        /// Event Name for Telemetry
        /// </summary>
        public const string LOG_EVENT = "LogEvent";

        /// <summary>
        /// Event name for oneTimePing
        /// </summary>
        public const string ONE_TIME_PING_EVENT_TAG_VALUE = "LogOneTimePing";

        /// <summary>
        /// Event Value format for Otp
        /// </summary>
        public const string ONE_TIME_PING_REQUEST_VALUE = "OTP";

        /// <summary>
        /// Error message to be logged if sending the OTP event fails
        /// </summary>
        public const string OTP_EVENT_ERROR_MESSAGE = "Error while Sending OTP Telemetry event";

        /// <summary>
        /// EventName for heartbeat events
        /// </summary>
        public const string HEARTBEAT_EVENT_TAG_VALUE = "LogHeartBeat";

        /// <summary>
        /// Event Value format for heartbeat events
        /// </summary>
        public const string HEARTBEAT_REQUEST_VALUE = "HB";

        /// <summary>
        /// Exception message to be logged if error occured while sending heatbeat event in telemetry helper class
        /// </summary>
        public const string HEARTBEAT_EVENT_ERROR_MESSAGE = "Error while Sending heartbeat event";

        /// <summary>
        /// Exception message to be logged if platinum message is unable to send
        /// </summary>
        public const string LOG_MESSAGE_TURNOFF_TELEMETRY = "platinum Event could not be send, because it was disabled by configuration level";

        /// <summary>
        /// Log Metric Event name
        /// </summary>
        public const string LOG_METRIC_EVENT = "LogMetricEvent";

        /// <summary>
        /// Platinum data buffer file path
        /// </summary>
        public const string PLATINUM_EVENTS_BUFFER_FILE = @"Data\pladata.dat";
        /// <summary>
        /// Platinum data folder path
        /// </summary>
        public const string PLATINUM_EVENTS_FOLDER_NAME = "Data";
        /// <summary>
        /// Platinum data file path
        /// </summary>
        public const string PLATINUM_EVENTS_FILE_NAME = "pladata.dat";

        /// <summary>
        /// Used for OneTime Ping Telemetry
        /// </summary>
        public const string PLATINUM_OTP_EVENT = "LogOneTimePing";

        /// <summary>
        /// Represent keyname for Api Url
        /// </summary>
        public const string API_URL_KEY = "ApiUrl";

        /// <summary>
        /// Represents Exception
        /// </summary>
        public const string LOG_EXCEPTION = "Exception";

        /// <summary>
        /// Represent keyname for HMAC
        /// </summary>
        public const string PLATINUM_HMAC = "PlatinumHmac";

        /// <summary>
        /// Represent keyname for AuthorizationKey
        /// </summary>
        public const string PLATINUM_AUTHORIZATION_KEY = "PlatinumAuthorizationKey";

        /// <summary>
        /// Get webservice path
        /// </summary>
        public const string WEB_SVC_PATH = @"api/v2/direct/GetToken";  //Web service path

        /// <summary>
        /// Platinum key configuration
        /// </summary>
        public const string PLA_KEY_CONFIG = "plakey"; //Platinum key     

        /// <summary>
        /// Platinum secret configuration
        /// </summary>
        public const string PLA_SECRET_CONFIG = "plasecret";

        /// <summary>
        /// Platinum URL configuration, which will be consumed from Platinum Assets as part of Assets grouping
        /// </summary>
        public const string PLA_URI = "plauri"; //Platinum Uri

        /// <summary>
        /// Represent in Platinum Helper class
        /// </summary>
        public const string ENTROPY_VALUE = "Entropy";

        /// <summary>
        /// Represent in Platinum Helper class
        /// </summary>
        public const string GEO_ID_VALUE = "GeoID";

        /// <summary>
        /// Represent in Platinum Helper class
        /// </summary>
        public const string SERIAL_NUMBER_VALUE = "SerialNumber";

        /// <summary>
        /// Message should be logged if the response has the token Text
        /// </summary>
        public const string TOKEN_RESPONSE = "Token response";

        /// <summary>
        /// Message should be logged if the response is Token generated
        /// </summary>
        public const string TOKEN_GENERATED = "Token generated";

        /// <summary>
        /// Message should be logged if the response is Token was not generated
        /// </summary>
        public const string TOKEN_FAILURE_MESSAGE = "Token was not generated";

        /// <summary>
        /// Message should be logged while sending event
        /// </summary>
        public const string SENDING_EVENT_TYPE = "Sending event type";

        /// <summary>
        /// Represent File to be read for Platinum events
        /// </summary>
        public const string EVENT_JSON_KEY = "EventJson";

        /// <summary>
        /// Represent Application Insight key
        /// </summary>
        public const string APPLICATION_KEY = "AppKey";


        /// <summary>
        /// Represents the sender ID of the fusion for app insight
        /// </summary>
        public const string USER_ID = "FUSION";

        /// <summary>
        /// Key to read from config files
        /// </summary>
        public const string INSTRUMENTATION_KEY = "FusionAppInsightKey";

        /// <summary>
        /// Represents logfiles Folder path
        /// </summary>
        public const string LOG_FOLDER_NAME = "Logs";

        /// <summary>
        /// Represents the extension type of the log files.
        /// </summary>
        public const string LOG_EXTENSION = "log";

        /// <summary>
        /// Represents the prefix for log file name.
        /// </summary>
        public const string LOG_FILENAME_PREFIX = "fusn";

        /// <summary>
        /// Represents the file name prefix for bridge log files.
        /// </summary>
        public const string BRIDGE_LOG_FILENAME_PREFIX = "fusnbridge";
        /// <summary>
        /// Represents log format
        /// </summary>
        public const string LOG_FORMAT = "{0:D2}/{1:D2}/{2:D4} {3:D2}:{4:D2}:{5:D2}:{6:D3}";

        /// <summary>
        /// To denote that the log was generated from Log manager
        /// </summary>
        public const string LOG_MANAGER = "LogManager";

        /// <summary>
        /// Represents MaxLogSize in bytes
        /// </summary>
        public const long LOG_MAX_LOGSIZE = 1048576;

        /// <summary>
        /// Debug level 
        /// </summary>
        public const string LOG_DEBUG_LEVEL = "Debug";

        /// <summary>
        /// Info  level 
        /// </summary>
        public const string LOG_INFO_LEVEL = "Info";

        /// <summary>
        /// Fatal level 
        /// </summary>
        public const string LOG_FATAL_LEVEL = "Fatal";

        /// <summary>
        /// Error level 
        /// </summary>
        public const string LOG_ERROR_LEVEL = "Error";

        /// <summary>
        /// UWP instance 
        /// </summary>
        public const string LOG_UWP_INSTANCE = "UWP";

        /// <summary>
        /// Win32 instance 
        /// </summary>
        public const string LOG_WIN32_INSTANCE = "Win32";

        /// <summary>
        /// Setting Tab seperator
        /// </summary>
        public const string TAB_SEPERATOR = "\t";

        /// <summary>
        /// Represents the message text that shows divider within logs file
        /// </summary>
        internal const string MSG_DIVIDER = "=================================================================================================";

        /// <summary>
        /// This key represents snooze end time of walk away lock
        /// </summary>
        public const string WALKAWAY_SNOOZE_ENDTIME = "WalkAwaySnoozeEndTime";

        /// <summary>
        /// Key to know if walk away lock is on
        /// </summary>
        public const string IS_WALKAWAY_LOCK_ON = "IsWalkAwayLockOn";

        /// <summary>
        /// Key to know walk away lock time
        /// </summary>
        public const string WALKAWAY_LOCK_TIME = "WalkAwayLockTime";

        /// <summary>
        /// Checks whether the onboarding is completed or not
        /// </summary>
        public const string IS_PRESENCE_DETECTION_OB_COMPLETED = "IsPresenceDetectionOnBoardingCompleted";

        /// <summary>
        /// Checks whether the look away is on or not
        /// </summary>
        public const string IS_LOOK_AWAY_DETECT_ON = "IsLookAwayDetectOn";

        /// <summary>
        /// Checks whether wake on approach is on
        /// </summary>
        public const string IS_WAKE_ON_APPROACH_ON = "IsWakeOnApproachOn";

        /// <summary>
        /// Toast id 
        /// </summary>
        public const string TOAST_ID = "ToastId";

        /// <summary>
        /// Checks whether the presence detection is on or off
        /// </summary>
        public const string IS_PRESENCE_DETECTION_ON = "IsPresenceDetectionOn";

        /// <summary>
        /// Checks whether the presence detection is made to changed from external monitor
        /// </summary>
        public const string IS_EXTERNAL_MONITOR_PREFERENCES_ENABLED = "IsExternalMonitorPreferencesEnabled";

    }
}
