namespace Fusion.Standard.Common
{
    /// <summary>
    /// The accessories response data that AccessoriesInfoProvider answers from.
    /// </summary>
    public class AccessoriesInfoData
    {
        /// <summary>
        /// Gets or sets a value indicating whether the region supports accessories.
        /// </summary>
        public bool AccessoriesSupported { get; set; }

        /// <summary>
        /// Gets or sets the launch type; one containing "Internal" marks a supported model.
        /// </summary>
        public string LaunchType { get; set; }
    }
}
