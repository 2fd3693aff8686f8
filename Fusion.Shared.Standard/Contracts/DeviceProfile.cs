/*
 * Defines JSON shapes for a device profile, with each property mapped to a key through
 * Newtonsoft.Json attributes. DeviceProfile holds device and configuration strings plus flat event
 * and OS fields. EventProfile and OSProfile hold those event and OS fields under the same JSON
 * keys. DeviceProfile marks its EventProfileDetails and OSProfileDetails properties with
 * JsonIgnore, so only the flat copies appear in its serialized form.
 */
namespace Fusion.Shared.Standard.Contracts
{
    using Newtonsoft.Json;

    /// <summary>
    /// Most JSON keys differ from the property names (SN, ST, MFR, PN, and "Fusion Locale" with a
    /// space). Renaming a property leaves the JSON unchanged, while editing a PropertyName changes
    /// the wire format.
    /// </summary>
    public class DeviceProfile
    {
        #region Platinum Configuration

        /// <summary>
        /// JSON Serial Number
        /// </summary>
        [JsonProperty(PropertyName = "SN")]
        public string SerialNumber { get; set; }

        /// <summary>
        /// JSON Service Tag
        /// </summary>
        [JsonProperty(PropertyName = "ST")]
        public string ServiceTag { get; set; }

        /// <summary>
        /// JSON Manufacture
        /// </summary>
        [JsonProperty(PropertyName = "MFR")]
        public string Manufacturer { get; set; }

        /// <summary>
        /// JSON Model
        /// </summary>
        [JsonProperty(PropertyName = "PN")]
        public string Model { get; set; }

        /// <summary>
        /// JSON Chassis
        /// </summary>
        [JsonProperty(PropertyName = "FormFactor")]
        public string FormFactor { get; set; }

        /// <summary>
        /// JSON GeoId
        /// </summary>
        [JsonProperty(PropertyName = "GeoId")]
        public string GeoId { get; set; }

        /// <summary>
        /// JSON Line Of Business
        /// </summary>
        [JsonProperty(PropertyName = "LOB")]
        public string LOB { get; set; }

        /// <summary>
        /// JSON Fusion Locale
        /// </summary>
        [JsonProperty(PropertyName = "Fusion Locale")]
        public string FusionLocale { get; set; }

        /// <summary>
        /// JSON Locale
        /// </summary>
        [JsonProperty(PropertyName = "Locale")]
        public string Locale { get; set; }

        /// <summary>
        /// Serialized under OCD as a plain string, so any text assigned is written as-is with no
        /// date parsing.
        /// </summary>
        [JsonProperty(PropertyName = "OCD")]
        public string OobeDate { get; set; }

        [JsonProperty(PropertyName = "DAID")]
        public string DeviceApplicationId { get; set; }

        [JsonProperty(PropertyName = "AppVersion")]
        public string ApplicationVersion { get; set; }

        #endregion Platinum Configuration

        #region Stannum Configuration

        /// <summary>
        /// JSON Event Profile
        /// </summary>
        [JsonIgnore]
        public EventProfile EventProfileDetails { get; set; }

        /// <summary>
        /// Gets or sets the OS profile details.
        /// </summary>
        /// <value>
        /// The OS profile details.
        /// </value>
        [JsonIgnore]
        public OSProfile OSProfileDetails { get; set; }


        /// <summary>
        /// TS is a string here but a DateTime in EventProfile. The string is written as given,
        /// while Newtonsoft formats the DateTime itself.
        /// </summary>
        [JsonProperty(PropertyName = "TS")]
        public string EventCreatedUtc { get; set; }

        [JsonProperty(PropertyName = "ET")]
        public string EventTag { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft writes whatever runtime value is assigned and reads EV
        /// back as a primitive or JToken.
        /// </summary>
        [JsonProperty(PropertyName = "EV")]
        public object EventValue { get; set; }

        [JsonProperty(PropertyName = "OSVer")]
        public string OsVersion { get; set; }

        /// <summary>
        /// JSON Device Profile OS SKU
        /// </summary>
        [JsonProperty(PropertyName = "OSSku")]
        public string OSSKU { get; set; }

        [JsonProperty(PropertyName = "LC")]
        public string OsLanguage { get; set; }

        #endregion
    }

    /// <summary>
    /// Same TS, ET and EV keys as DeviceProfile, but TS holds a DateTime.
    /// </summary>
    public class EventProfile
    {
        #region Stannum Configuration 

        [JsonProperty(PropertyName = "TS")]
        public System.DateTime EventCreatedUtc { get; set; }

        [JsonProperty(PropertyName = "ET")]
        public string EventTag { get; set; }

        [JsonProperty(PropertyName = "EV")]
        public object EventValue { get; set; }

        #endregion Stannum Configuration
    }

    /// <summary>
    /// OS version, SKU and language under the same OSVer, OSSku and LC keys that DeviceProfile
    /// uses.
    /// </summary>
    public class OSProfile
    {
        #region Stannum Configuration

        [JsonProperty(PropertyName = "OSVer")]
        public string OsVersion { get; set; }

        [JsonProperty(PropertyName = "OSSku")]
        public string OSSKU { get; set; }

        [JsonProperty(PropertyName = "LC")]
        public string OsLanguage { get; set; }

        #endregion Stannum Configuration
    }
}
