/*
 * Exposes network availability and a handler for network status changes.
 */
namespace Fusion.Shared.Standard.Utilities
{
    public interface INetworkUtility
    {
        bool IsNetworkAvailable { get; set; }

        void NetworkInformationNetworkStatusChanged(object sender);
    }
}
