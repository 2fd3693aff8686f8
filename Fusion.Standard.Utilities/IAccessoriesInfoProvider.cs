using Fusion.Standard.Common;

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Defines the <see cref="IAccessoriesInfoProvider" />
    /// </summary>
    public interface IAccessoriesInfoProvider
    {
        /// <summary>
        /// Gets or sets Accessories Response data.
        /// </summary>
        AccessoriesInfoData AccessoriesResponseData { get; set; }

        /// <summary>
        /// Returns IsRegion Support.
        /// </summary>
        bool IsRegionSupport();

        /// <summary>
        /// Returns Is Model Support
        /// </summary>
        bool IsModelSupport();
    }
}
