/*
 * Message wrapping optional navigation data for the shell; the constructor argument defaults to
 * null.
 */
namespace Fusion.Shared.Standard.Events
{
    public class NavigateToShellEvent
    {
        public NavigateToShellEvent(object navigationData = null)
        {
            this.NavigationData = navigationData;
        }

        public object NavigationData { get; set; }
    }
}
