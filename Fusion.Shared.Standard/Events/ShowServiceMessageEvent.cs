/*
 * Message carrying a notification header, description, two button captions and a type, all as
 * strings. It has no behavior, only settable properties.
 */
namespace Fusion.Shared.Standard.Events
{
	public class ShowServiceMessageEvent
	{
        public string NotificationHeader { get; set; }
        public string NotificationDescription { get; set; }
        public string FirstButtonContent { get; set; }
        public string SecondButtonContent { get; set; }
        public string NotificationType { get; set; }

	}
}
