/*
 * Message carrying one boolean that says whether a popup is showing.
 */
namespace Fusion.Shared.Standard.Events
{
    public class PopupShowingEvent
    {
        public bool IsShowing { get; set; }
    }
}
