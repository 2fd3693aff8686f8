using System.Collections.Generic;

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Fusion Config Helper: the app's configuration values by key.
    /// </summary>
    public class FusionConfigHelper : IFusionConfigHelper
    {
        /// <summary>
        /// Gets or sets config dict
        /// </summary>
        public Dictionary<string, string> ConfigDict { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Method to get config value
        /// </summary>
        /// <param name="key">The key</param>
        /// <returns>Config value for key, or string.Empty when the key is missing</returns>
        public string GetValueFromFusionConfig(string key)
        {
            return this.ConfigDict.TryGetValue(key, out string value) ? value : string.Empty;
        }

        /// <summary>
        /// Update key and value
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        public void Update(string key, string value)
        {
            this.ConfigDict[key] = value;
        }

        /// <summary>
        /// Add key and value
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        public void Add(string key, string value)
        {
            this.ConfigDict.Add(key, value);
        }
    }
}
