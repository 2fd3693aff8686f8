/*
 * Message carrying a single boolean that says whether the window is activated.
 */
namespace Fusion.Shared.Standard.Events
{
    public class WindowActivatedEvent
    {
        public bool Activated { get; set; }
    }
}
