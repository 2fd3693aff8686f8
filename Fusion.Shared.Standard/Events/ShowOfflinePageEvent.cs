/*
 * Message carrying a network availability flag, a page-timeout flag and an error page name.
 */
namespace Fusion.Shared.Standard.Events
{
    public class ShowOfflinePageEvent
    {
        public bool IsNetworkAvailable { get; set; }
        public bool IsPageTimeout { get; set; }
        public string ErrorPage { get; set; }
    }
}
