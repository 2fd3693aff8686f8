/*
 * Message naming the current view as a string, with no other data.
 */
namespace Fusion.Shared.Standard.Events
{
    public class RefreshViewEvent
    {
        public string CurrentView { get; set; }
    }
}
