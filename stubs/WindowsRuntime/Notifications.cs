// Stand-in for the Windows Runtime API (Windows.UI.Notifications). No screen shows toasts here, so a
// shown toast is kept, in order, in the notification history, where a caller reads it back as on UWP.
using System;
using System.Collections.Generic;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
    public static class ToastNotificationManager
    {
        public static ToastNotificationHistory History { get; } = new ToastNotificationHistory();

        public static ToastNotifier CreateToastNotifier(string applicationId) => new ToastNotifier();
    }

    public sealed class ToastNotifier
    {
        internal ToastNotifier()
        {
        }

        public void Show(ToastNotification notification)
        {
            ToastNotificationManager.History.Add(notification);
        }
    }

    public sealed class ToastNotificationHistory
    {
        private readonly List<ToastNotification> shown = new List<ToastNotification>();

        public IReadOnlyList<ToastNotification> GetHistory()
        {
            lock (this.shown)
            {
                return this.shown.ToArray();
            }
        }

        internal void Add(ToastNotification notification)
        {
            lock (this.shown)
            {
                this.shown.Add(notification);
            }
        }
    }

    public sealed class ToastNotification
    {
        public ToastNotification(XmlDocument content)
        {
            this.Content = content ?? throw new ArgumentNullException(nameof(content));
        }

        public XmlDocument Content { get; }

        public string Tag { get; set; }

        public DateTimeOffset? ExpirationTime { get; set; }
    }
}
