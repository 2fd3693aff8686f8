/*
 * Contract for a source that supplies the current DeviceProfile.
 */
namespace Fusion.Shared.Standard.Contracts
{
    public interface IDeviceProfile
    {
        DeviceProfile GetDeviceProfile();
    }
}
