/*
 * Message carrying only an error page name as a string.
 */
namespace Fusion.Shared.Standard.Events
{
    public class HideGenericMessageEvent
    {
        public string ErrorPage { get; set; }
    }
}
