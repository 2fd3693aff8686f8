using System;
using Windows.Foundation.Collections;
namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Defines the <see cref="IArticleTelemetryHelper" />
    /// </summary>
    public interface IArticleTelemetryHelper
    {
        /// <summary>
        /// Raised when a feedback message is received.
        /// </summary>
        event Action<string, string> MessageReceived;

        /// <summary>
        /// The SendFeedbackData.
        /// </summary>
        /// <param name="feedbackmessage">The feedbackmessage<see cref="string"/>.</param>
        /// <param name="buttonvalue">The buttonvalue<see cref="string"/>.</param>
        void SendFeedbackData(string feedbackmessage, string buttonvalue);
    }
}
