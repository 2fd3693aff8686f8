/*
 * Message carrying the error page, error text and event type as strings.
 */
namespace Fusion.Shared.Standard.Events
{
    public class GenericErrorMessageEvent
    {
        public string ErrorPage { get; set; }
        public string ErrorMessage { get; set; }
        public string EventType { get; set; }
    }
}
