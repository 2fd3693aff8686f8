using Microsoft.ApplicationInsights;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fusion.Shared.Standard.TelemetryManager
{
    /// <summary>
    /// Wraps an Application Insights TelemetryClient. SetupTelemetry should run before any Track
    /// call so events carry the user id.
    /// </summary>
    public interface IStannumClient
    {
        /// <summary>
        /// Returns the Application Insight's client.
        /// </summary>
        TelemetryClient ApplicationInsightsClient { get; }

        /// <summary>
        /// Sets up the telemetry client for logging.
        /// </summary>
        /// <param name="userId">The user id who is using the app.</param>
        void SetupTelemetry(string userId = null);

        /// <summary>
        /// Pushes all the logs the internal buffer down the pipeline.
        /// </summary>
        /// <returns>A task that completes once the flushed items had time to be sent.</returns>
        Task FlushTelemetry();

        /// <summary>
        /// Track the event data with a given name.
        /// </summary>
        /// <param name="name"></param>
        void TrackEvent(string name);

        /// <summary>
        /// Track the event data with a given name and properties dictionary.
        /// </summary>
        /// <param name="name">The event name</param>
        /// <param name="properties">The event custom properties dictionary</param>
        void TrackEvent(string name, Dictionary<string, string> properties);

        /// <summary>
        /// Track the event data with a given name and metrics dictionary.
        /// </summary>
        /// <param name="name">The event name</param>
        /// <param name="metrics">The event custom metrics dictionary</param>
        void TrackEvent(string name, Dictionary<string, double> metrics);

        /// <summary>
        /// Track the event data with a given name, properties dictionary, and metrics dictionary.
        /// </summary>
        /// <param name="name">The event name</param>
        /// <param name="properties">The event custom properties dictionary</param>
        /// <param name="metrics">The event Custom metric dictionary</param>
        void TrackEvent(string name, Dictionary<string, string> properties, Dictionary<string, double> metrics);

        /// <summary>
        ///  Track the event data with a given name and message.
        /// </summary>
        /// <param name="name">The event name</param>
        /// <param name="message">The message.</param>
        void TrackEvent(string name, string message);

        /// <summary>
        /// Track the exception with a given message.
        /// </summary>
        /// <param name="message"></param>
        void TrackTrack(string message);

        /// <summary>
        /// Track the exception with a given message.
        /// </summary>
        /// <param name="exception"></param>
        void TrackException(Exception exception);

        /// <summary>
        /// Track the exception with a given object of Exception.
        /// </summary>
        /// <param name="exception"></param>
        void TrackFullException(Exception exception);

        /// <summary>
        ///  Log the given event with a given tag and value.
        /// </summary>
        /// <param name="eventTag"></param>
        /// <param name="eventValue"></param>
        void CustomEvent(string eventTag, Dictionary<string, string> eventValue);
    }
}
