/*
 * Contract for raising a toast described by a ToastInformation instance.
 */
namespace Fusion.Shared.Standard.Contracts
{
    public interface IToastManager
    {
        void CreateToast(ToastInformation toastInfo);
    }
}
