/*
 * Holds a settable software API response and keeps the network utility and logger passed to its
 * constructor; no other behavior is defined here.
 */
using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.Utilities;
using Fusion.Standard.Common;
using System.Net.NetworkInformation;

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Defines the <see cref="SoftwareInfoProvider" />
    /// </summary>
    public class SoftwareInfoProvider : ISoftwareInfoProvider
    {
        #region Fields

        private readonly INetworkUtility networkUtility;
        private readonly ISerilogManager serilogManager;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the SoftwareResponseData
        /// </summary>
        public SoftwareApiResponse SoftwareResponseData { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Both dependencies are stored as given, without null checks. SoftwareResponseData stays
        /// null until a caller sets it.
        /// </summary>
        public SoftwareInfoProvider(INetworkUtility networkUtility, ISerilogManager serilogManager)
        {
            this.networkUtility = networkUtility;
            this.serilogManager = serilogManager;
        }
        
        #endregion
    }
}
