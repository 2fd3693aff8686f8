/*
 * Message naming a popup by its view model's full type name string.
 */
namespace Fusion.Shared.Standard.Events
{
    public class ShowPopupEvent
    {
        public string ViewModelFullName { get; set; }
    }
}
