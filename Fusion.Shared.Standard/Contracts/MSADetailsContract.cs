/*
 * Holds a user's first name, last name and email, read by Newtonsoft.Json from matching JSON keys.
 */
using Newtonsoft.Json;

namespace Fusion.Shared.Standard.Contracts
{
    public class MSADetailsContract
    {
        /// <summary>
        /// With private setters, values come from deserialization or from code inside this class.
        /// </summary>
        [JsonProperty(PropertyName = "FirstName")]
        public string FirstName { get; private set; }

        [JsonProperty(PropertyName = "LastName")]
        public string LastName { get; private set; }

        [JsonProperty(PropertyName = "EMail")]
        public string EMail { get; private set; }
    }
}
