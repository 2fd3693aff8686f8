using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.Utilities;
using Fusion.Standard.Common;

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// AccessoriesInfoProvider class which contains  method to check if Country support accessories and
    /// model support accessories.
    /// </summary>
    /// <seealso cref="Fusion.Standard.Utilities.IAccessoriesInfoProvider" />
    public class AccessoriesInfoProvider : IAccessoriesInfoProvider
    {
        /// <summary>
        /// Class Name
        /// </summary>
        private readonly string className = typeof(AccessoriesInfoProvider).Name;

        /// <summary>
        /// The Network Utility
        /// </summary>
        private readonly INetworkUtility networkUtility;

        /// <summary>
        /// The Serilog Manager
        /// </summary>
        private readonly ISerilogManager serilogManager;

        /// <summary>
        /// Gets or sets the AccessoriesResponseData.
        /// </summary>
        /// <value>
        /// The AccessoriesResponseData.
        /// </value>
        public AccessoriesInfoData AccessoriesResponseData { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessoriesInfoProvider" /> class.
        /// </summary>
        /// <param name="networkUtility">The network utility.</param>
        /// <param name="serilogManager">The serilog manager.</param>
        public AccessoriesInfoProvider(INetworkUtility networkUtility, ISerilogManager serilogManager)
        {
            this.networkUtility = networkUtility;
            this.serilogManager = serilogManager;
        }

        /// <summary>
        /// Determines whether [is region support].
        /// </summary>
        /// <returns>Is this Country supports Accessories.</returns>
        public bool IsRegionSupport()
        {
            bool isRegionalSupport = false;
            // Both checks gate the answer: offline or before AccessoriesResponseData is set, this
            // reports false rather than a cached value.
            if (networkUtility.IsNetworkAvailable && AccessoriesResponseData != null)
            {
                isRegionalSupport = AccessoriesResponseData.AccessoriesSupported;
                serilogManager.Info(className, $"Is region support for accessories :  {isRegionalSupport}", false);
            }

            return isRegionalSupport;
        }

        /// <summary>
        /// Determines whether [is model support].
        /// </summary>
        /// <returns>Is Accessories Model Support</returns>
        public bool IsModelSupport()
        {
            bool isModelSupport = false;

            // Same gate as IsRegionSupport, so model support is false whenever the network is down
            // or no response data has been assigned.
            if (networkUtility.IsNetworkAvailable && AccessoriesResponseData != null)
            {
                // Substring match, case-sensitive: any LaunchType containing "Internal" counts as
                // supported. A null LaunchType would throw here.
                isModelSupport = AccessoriesResponseData.LaunchType.Contains("Internal");
                serilogManager.Info(className, $"Model supported for accessories?  {isModelSupport}", false);
            }

            return isModelSupport;
        }
    }
}
