/*
 * Forwards a feedback message and button value to MessageReceived subscribers.
 */
namespace Fusion.Standard.Utilities
{
    using System;

    public class ArticleTelemetryHelper : IArticleTelemetryHelper
    {
        public event Action<string, string> MessageReceived;

        public void SendFeedbackData(string feedbackmessage, string buttonvalue)
        {
            // With no subscribers, the null check makes this a no-op.
            this.MessageReceived?.Invoke(feedbackmessage, buttonvalue);
        }
    }
}
