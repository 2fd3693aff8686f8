using System.Collections.Generic;

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Interface for Fusion Config Helper 
    /// </summary>
    public interface IFusionConfigHelper
    {
        /// <summary>
        /// Gets or sets config dict
        /// </summary>
        Dictionary<string, string> ConfigDict { get; set; }

        /// <summary>
        /// Method to get config value
        /// </summary>
        /// <param name="key">The key</param>
        /// <returns>Config value for key</returns>
        string GetValueFromFusionConfig(string key);

        /// <summary>
        /// Update key and value
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        void Update(string key, string value);

        /// <summary>
        /// Add key and value
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        void Add(string key, string value);
    }
}
