/*
 * Describes one hard disk's media type, size and model as strings; the setters are private, so
 * only the constructor sets them.
 */
namespace Fusion.Shared.Standard.Contracts
{
    using Newtonsoft.Json;

    public class HardDiskDetailContract
    {
        /// <summary>
        /// With no parameterless constructor, Newtonsoft deserializes through this one by matching
        /// JSON keys to parameter names. Size is the second parameter but is assigned last.
        /// </summary>
        public HardDiskDetailContract(string mediaType, string size, string model)
        {
            this.MediaType = mediaType;
            this.Model = model;
            this.Size = size;
        }

        /// <summary>
        /// JSON MediaType
        /// </summary>
        [JsonProperty(PropertyName = "MediaType")]
        public string MediaType { get; private set; }

        /// <summary>
        /// JSON Size
        /// </summary>        
        [JsonProperty(PropertyName = "Size")]
        public string Size { get; private set; }

        /// <summary>
        /// JSON Model
        /// </summary>
        [JsonProperty(PropertyName = "Model")]
        public string Model { get; private set; }
    }
}
