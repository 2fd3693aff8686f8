using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fusion.Shared.Standard.TelemetryManager
{
    /// <summary>
    /// Platinum Client Interface.
    /// </summary>
    public interface IPlatinumClient
    {
        /// <summary>
        /// Gets and sets whether Platinum is disabled 
        /// </summary>
        bool IsPLADisabled { get; set; }

        /// <summary>
        /// To log complex events via Managed Platinum API
        /// </summary>
        /// <param name="eventTag">Event Tag</param>
        /// <param name="eventValue">Event Value</param>
        void LogComplexEvent(string eventTag, Dictionary<string, string> eventValue);

        /// <summary>
        /// To send complex event data to Platinum Endpoint
        /// </summary>
        /// <param name="eventTag">Event Tag</param>
        /// <param name="eventValue">Event Value</param>
        Task<bool> LogComplexEventAsync(string eventTag, Dictionary<string, string> eventValue);

        /// <summary>
        /// To log events via Managed Platinum API
        /// </summary>
        /// <param name="message">message to log</param>
        void LogEvent(string message);

        /// <summary>
        /// To send event data to Platinum Endpoint
        /// </summary>
        /// <param name="message">message to log</param>
        Task<bool> LogEventAsync(string message);

        /// <summary>
        /// To log Metric events via Managed Platinum API
        /// </summary>
        /// <param name="eventTag">Platinum event ID. Three letter identifier."Event_ID(MSFT internal MDM ID)"</param>
        /// <param name="eventValue">Text to log with the event</param>
        void LogMetricEvent(string eventTag, string eventValue);

        /// <summary>
        /// To log Metric events via Managed Platinum API
        /// </summary>
        /// <param name="eventTag">Event Tag</param>
        /// <param name="eventValue">Event Value</param>
        Task LogMetricBGTEvent(string eventTag, string eventValue);

        /// <summary>
        /// To send Metric event data to Platinum
        /// </summary>
        /// <param name="eventTag">Event Tag</param>
        /// <param name="eventValue">Event Value</param>
        Task<bool> LogMetricEventAsync(string eventTag, string eventValue);

        /// <summary>
        /// Logs one time ping event via Platinum managed API
        /// </summary>
        void LogOneTimePingEvent();

        /// <summary>
        /// Logs the one time ping event asynchronous.
        /// </summary>
        Task<bool> LogOneTimePingEventAsync();

        /// <summary>
        /// Logs heart beat event via Platinum managed API
        /// </summary>
        void LogHeartBeatEvent();

        /// <summary>
        /// Logs the enhanced heart beat asynchronous.
        /// </summary>
        Task<bool> LogHeartBeatEventAsync();

        /// <summary>
        /// Logs the application close event asynchronous.
        /// </summary>
        void LogAppCloseEvent(string eventTag, Dictionary<string, string> eventValue);

        /// <summary>
        /// Adds the metric event to the current buffer
        /// </summary>
        /// <param name="eventTag">The event tag.</param>
        /// <param name="eventValue">The event value.</param>
        void AddMetricEventToBuffer(string eventTag, string eventValue);

        /// <summary>
        /// Adds the event to buffer.
        /// </summary>
        /// <param name="message">The message.</param>
        void AddEventToBuffer(string message);

        /// <summary>
        /// Reads the buffer and sends the data to platinum.
        /// </summary>
        void ReadBufferandSendAsync();

        /// <summary>
        /// Creates the platinum buffer data.
        /// </summary>
        Task<bool> CreatePlatinumBufferDataAsync();
    }
}
