// Stand-in for the Windows Runtime API (Windows.Networking.Connectivity), answering from the machine's
// own network interfaces through System.Net.NetworkInformation.
using System.Linq;
using System.Net.NetworkInformation;

namespace Windows.Networking.Connectivity
{
    public enum NetworkConnectivityLevel
    {
        None,
        LocalAccess,
        ConstrainedInternetAccess,
        InternetAccess,
    }

    public static class NetworkInformation
    {
        /// <summary>
        /// Null when no network interface but loopback is up.
        /// </summary>
        public static ConnectionProfile GetInternetConnectionProfile()
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces()
                .Where(adapter => adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .ToList();
            return interfaces.Count == 0 ? null : new ConnectionProfile(interfaces.Any(adapter => adapter.GetIPProperties().GatewayAddresses.Count > 0));
        }
    }

    public sealed class ConnectionProfile
    {
        private readonly bool hasGateway;

        internal ConnectionProfile(bool hasGateway)
        {
            this.hasGateway = hasGateway;
        }

        public NetworkConnectivityLevel GetNetworkConnectivityLevel()
        {
            return this.hasGateway ? NetworkConnectivityLevel.InternetAccess : NetworkConnectivityLevel.LocalAccess;
        }
    }
}
