/*
 * Tracks whether the device has internet access and caches the answer in a static field shared by
 * all instances. The first read of IsNetworkAvailable queries the Windows internet connection
 * profile. Later reads return the cached value until NetworkInformationNetworkStatusChanged runs
 * the check again and stores the new result.
 */
using Fusion.Shared.Standard.LogManager;
using Windows.Networking.Connectivity;

namespace Fusion.Shared.Standard.Utilities
{
    /// <summary>
    /// NetworkUtility constains the IsNetworkAvailable property.
    /// </summary>
    public class NetworkUtility : INetworkUtility
    {
        /// <summary>
        /// Static, so every instance sees the same status; null means not yet checked.
        /// </summary>
        private static bool? isNetworkAvailable = null;
        private static readonly object lockObject = new object();
        private readonly ISerilogManager serilogManager;
        private static readonly string className = typeof(NetworkUtility).Name;

        public NetworkUtility(ISerilogManager serilogManager)
        {
            this.serilogManager = serilogManager;
        }

        /// <summary>
        /// IsNetworkAvailable property returns whether network is available or not
        /// </summary>
        public bool IsNetworkAvailable
        {
            get
            {
                if (isNetworkAvailable == null)
                {
                    serilogManager.Debug(className, "Initializing network status");
                    isNetworkAvailable = CheckInternetAccess();
                }
                return (bool)isNetworkAvailable;
            }
            set
            {
                if (isNetworkAvailable != value)
                {
                    isNetworkAvailable = value;
                }
            }
        }

        /// <summary>
        /// NetworkInformationNetworkStatusChanged
        /// </summary>
        /// <param name="sender"></param>
        public void NetworkInformationNetworkStatusChanged(object sender)
        {
            // The returned value is ignored, because the check itself stores the new status
            // through the property setter.
            CheckInternetAccess();
        }

        /// <summary>
        /// Check wether network is available or not
        /// </summary>
        /// <returns>True if connected to network and False if not</returns>
        private bool CheckInternetAccess()
        {
            lock (lockObject)
            {
                ConnectionProfile internetConnectionProfile = NetworkInformation.GetInternetConnectionProfile();
                if (internetConnectionProfile != null)
                {
                    NetworkConnectivityLevel internetConnectivityLevel = internetConnectionProfile.GetNetworkConnectivityLevel();
                    // Only full internet access counts; local-only or constrained connectivity is
                    // stored as unavailable. The lock keeps concurrent checks from interleaving
                    // their writes.
                    IsNetworkAvailable = (internetConnectivityLevel == NetworkConnectivityLevel.InternetAccess);
                    serilogManager.Info(className, "Network Connected.", false);
                }
                else
                {
                    IsNetworkAvailable = false;
                    serilogManager.Info(className, "Network Disconnected.", false);
                }
            }
            // Read outside the lock. By this point the field is set, so the getter returns it
            // without checking again.
            return IsNetworkAvailable;
        }
    }
}
