/*
 * Wraps one Application Insights TelemetryClient. SetupTelemetry sets its instrumentation key,
 * user id and device type. Every tracking method fetches the device profile and hands it, with a
 * name and optional properties, to stannumHelper.ConstructRequestDetails. The dictionary that call
 * returns is what gets sent as the item's properties. Tracking methods log any exception through
 * serilogManager.Error under the class-name tag instead of letting it reach the caller.
 * FlushTelemetry pushes buffered items out and then waits two seconds, and TrackFullException
 * blocks on that flush after sending.
 */
namespace Fusion.Shared.Standard.TelemetryManager
{
    using LogManager;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.ApplicationInsights;
    using Contracts;
    using Utilities;

    public class StannumClient : IStannumClient
    {
        /// <summary>
        /// Created once per instance and shared by all methods; no constructor assigns it, so
        /// SetupTelemetry changes the same client later calls use.
        /// </summary>
        public TelemetryClient ApplicationInsightsClient { get; } = new TelemetryClient();
        /// <summary>
        /// Evaluates to "StannumClient" and serves as the classname tag, giving log lines such as "
        /// Error\t[StannumClient]\t...".
        /// </summary>
        private readonly string stannumClientLogModule = typeof(StannumClient).Name;

        private readonly ISerilogManager serilogManager;
        private readonly IPlatinumConfig platinumConfig;
        private readonly IStannumHelper stannumHelper;
        private readonly IDeviceProfile deviceProfile;
        private readonly IWindowsStorageUtility windowsStorageUtility;

        /// <summary>
        /// Initializes a new instance of the <see cref="StannumClient"/> class.
        /// </summary>
        public StannumClient(
            ISerilogManager serilogManager,
            IPlatinumConfig platinumConfig,
            IStannumHelper stannumHelper,
            IWindowsStorageUtility windowsStorageUtility,
            IDeviceProfile deviceProfile)
        {
            // Stores the dependencies as given; a null one is not rejected here and only fails
            // when a method first uses it.
            this.serilogManager = serilogManager;
            this.platinumConfig = platinumConfig;
            this.stannumHelper = stannumHelper;
            this.windowsStorageUtility = windowsStorageUtility;
            this.deviceProfile = deviceProfile;
        }

        /// <summary>
        /// Setups the telemetry.
        /// </summary>
        public void SetupTelemetry(string userId = null)
        {
            // This method has no try block, so a failure reading the config or device profile
            // reaches the caller, unlike in the tracking methods.
            ApplicationInsightsClient.InstrumentationKey = platinumConfig.GetPlatinumConfig().AppInsightKey;
            var profileDetails = deviceProfile.GetDeviceProfile();
            // A null or empty userId is replaced by "FUSION", so the client always gets a
            // non-empty user id.
            if (string.IsNullOrEmpty(userId))
            {
                userId = "FUSION";
            }

            ApplicationInsightsClient.Context.User.Id = userId;
            // Device type is set only when FormFactor is non-empty; otherwise the client keeps
            // whatever device type it already had.
            if (!string.IsNullOrEmpty(deviceProfile.GetDeviceProfile().FormFactor))
            {
                this.ApplicationInsightsClient.Context.Device.Type = profileDetails.FormFactor;
            }
        }

        /// <summary>
        /// Flushes the telemetry.
        /// </summary>
        public async Task FlushTelemetry()
        {
            // Any exception from Flush or the delay is logged, not rethrown, so the returned task
            // always completes without faulting.
            try
            {
                // Flush hands the buffered items to the channel; the delay that follows gives the
                // send time to happen before a caller that waits for the returned task goes on.
                ApplicationInsightsClient.Flush();
                // ConfigureAwait(false) lets the continuation run off the captured context.
                // Without it, TrackFullException's blocking Wait on a UI thread would deadlock.
                await Task.Delay(2000).ConfigureAwait(false);
            }
            catch (ArgumentOutOfRangeException aex)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentOutOfRangeException - Error while Sending Log Telemetry event, Exception:" + aex.Message);
            }
            catch (TimeoutException tex)
            {
                serilogManager.Error(stannumClientLogModule, "TimeoutException - Error while Sending Log Telemetry event, Exception:" + tex.Message);
            }
            catch (Exception ex)
            {
                serilogManager.Error(stannumClientLogModule, "Error while Sending Log Telemetry event, Exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Sends an event with no caller properties. The helper receives null properties and builds
        /// the dictionary from the name and device profile alone.
        /// </summary>
        public void TrackEvent(string name)
        {
            try
            {
                // The profile is fetched on every call, so the event carries the profile's current
                // values rather than ones captured at setup.
                var deviceDetails = this.deviceProfile.GetDeviceProfile();
                var eventProperties = this.stannumHelper.ConstructRequestDetails(name, null, deviceDetails);

                // The event is sent under the caller's name with the helper's dictionary, not with
                // any dictionary built here.
                this.ApplicationInsightsClient?.TrackEvent(name, eventProperties);
            }
            catch (ArgumentNullException aEx)
            {
                // ArgumentNullException must be caught before ArgumentException, which it derives
                // from; reversing the two catches will not compile. Each handler differs only in
                // its message prefix.
                serilogManager.Error(stannumClientLogModule, "ArgumentNullException - Error while Sending Log Telemetry event, Exception:" + aEx.Message);
            }
            catch (ArgumentException arEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentException - Error while Sending Log Telemetry event, Exception:" + arEx.Message);
            }
            catch (TimeoutException tmEx)
            {
                serilogManager.Error(stannumClientLogModule, "TimeoutException - Error while Sending Log Telemetry event, Exception:" + tmEx.Message);
            }
            catch (Exception tEx)
            {
                serilogManager.Error(stannumClientLogModule, "Error while Sending Log Telemetry event, Exception:" + tEx.Message);
            }
        }

        /// <summary>
        /// The caller's properties go to the helper with the device profile, and the helper's
        /// returned dictionary is what gets sent.
        /// </summary>
        public void TrackEvent(string name, Dictionary<string, string> properties)
        {
            try
            {
                var deviceDetails = this.deviceProfile.GetDeviceProfile();
                var eventProperties = this.stannumHelper.ConstructRequestDetails(name, properties, deviceDetails);

                this.ApplicationInsightsClient?.TrackEvent(name, eventProperties);
            }
            catch (ArgumentNullException aEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentNullException - Error while Sending Log Telemetry event, Exception:" + aEx.Message);
            }
            catch (ArgumentException arEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentException - Error while Sending Log Telemetry event, Exception:" + arEx.Message);
            }
            catch (TimeoutException tmEx)
            {
                serilogManager.Error(stannumClientLogModule, "TimeoutException - Error while Sending Log Telemetry event, Exception:" + tmEx.Message);
            }
            catch (Exception tEx)
            {
                serilogManager.Error(stannumClientLogModule, "Error while Sending Log Telemetry event, Exception:" + tEx.Message);
            }
        }

        /// <summary>
        /// Metrics bypass the helper: properties come from the name and profile only, while the
        /// metrics are passed straight to TrackEvent as measurements.
        /// </summary>
        public void TrackEvent(string name, Dictionary<string, double> metrics)
        {
            try
            {
                var deviceDetails = this.deviceProfile.GetDeviceProfile();
                var eventProperties = this.stannumHelper.ConstructRequestDetails(name, null, deviceDetails);

                this.ApplicationInsightsClient?.TrackEvent(name, eventProperties, metrics);
            }
            catch (ArgumentNullException aEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentNullException - Error while Sending Log Telemetry event, Exception:" + aEx.Message);
            }
            catch (ArgumentException arEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentException - Error while Sending Log Telemetry event, Exception:" + arEx.Message);
            }
            catch (TimeoutException tmEx)
            {
                serilogManager.Error(stannumClientLogModule, "TimeoutException - Error while Sending Log Telemetry event, Exception:" + tmEx.Message);
            }
            catch (Exception tEx)
            {
                serilogManager.Error(stannumClientLogModule, "Error while Sending Log Telemetry event, Exception:" + tEx.Message);
            }
        }

        /// <summary>
        /// Combines both paths: properties pass through the helper, and metrics go directly to
        /// TrackEvent.
        /// </summary>
        public void TrackEvent(string name, Dictionary<string, string> properties, Dictionary<string, double> metrics)
        {
            try
            {
                var deviceDetails = this.deviceProfile.GetDeviceProfile();
                var eventProperties = this.stannumHelper.ConstructRequestDetails(name, properties, deviceDetails);

                this.ApplicationInsightsClient?.TrackEvent(name, eventProperties, metrics);
            }
            catch (ArgumentNullException aEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentNullException - Error while Sending Log Telemetry event, Exception:" + aEx.Message);
            }
            catch (ArgumentException arEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentException - Error while Sending Log Telemetry event, Exception:" + arEx.Message);
            }
            catch (TimeoutException tmEx)
            {
                serilogManager.Error(stannumClientLogModule, "TimeoutException - Error while Sending Log Telemetry event, Exception:" + tmEx.Message);
            }
            catch (Exception tEx)
            {
                serilogManager.Error(stannumClientLogModule, "Error while Sending Log Telemetry event, Exception:" + tEx.Message);
            }
        }

        /// <summary>
        /// Wraps message in a one-entry dictionary under the key "Message". The helper receives
        /// message, not name, as its first argument. For example, TrackEvent("Login", "timeout")
        /// calls the helper with ("timeout", {Message: "timeout"}, profile) and sends an event
        /// named "Login".
        /// </summary>
        public void TrackEvent(string name, string message)
        {
            try
            {
                var deviceDetails = this.deviceProfile.GetDeviceProfile();
                var properties = new Dictionary<string, string>
                {
                    { "Message", message }
                };

                var eventProperties = this.stannumHelper.ConstructRequestDetails(message, properties, deviceDetails);

                this.ApplicationInsightsClient?.TrackEvent(name, eventProperties);
            }
            catch (ArgumentNullException aEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentNullException - Error while Sending Log Telemetry event, Exception:" + aEx.Message);
            }
            catch (ArgumentException arEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentException - Error while Sending Log Telemetry event, Exception:" + arEx.Message);
            }
            catch (TimeoutException tmEx)
            {
                serilogManager.Error(stannumClientLogModule, "TimeoutException - Error while Sending Log Telemetry event, Exception:" + tmEx.Message);
            }
            catch (Exception tEx)
            {
                serilogManager.Error(stannumClientLogModule, "Error while Sending Log Telemetry event, Exception:" + tEx.Message);
            }
        }

        /// <summary>
        /// Builds properties the same way as TrackEvent(name, message), but sends a trace whose
        /// text is the message itself through TrackTrace.
        /// </summary>
        public void TrackTrack(string message)
        {
            try
            {
                var deviceDetails = this.deviceProfile.GetDeviceProfile();
                var properties = new Dictionary<string, string>
                {
                    { "Message", message }
                };

                var eventProperties = this.stannumHelper.ConstructRequestDetails(message, properties, deviceDetails);

                this.ApplicationInsightsClient?.TrackTrace(message, eventProperties);
            }
            catch (ArgumentNullException aEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentNullException - Error while Sending Log Telemetry event, Exception:" + aEx.Message);
            }
            catch (ArgumentException arEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentException - Error while Sending Log Telemetry event, Exception:" + arEx.Message);
            }
            catch (TimeoutException tmEx)
            {
                serilogManager.Error(stannumClientLogModule, "TimeoutException - Error while Sending Log Telemetry event, Exception:" + tmEx.Message);
            }
            catch (Exception tEx)
            {
                serilogManager.Error(stannumClientLogModule, "Error while Sending Log Telemetry event, Exception:" + tEx.Message);
            }
        }

        /// <summary>
        /// The catch blocks log the error that occurred while sending the tracked exception.
        /// </summary>
        public void TrackException(Exception exception)
        {
            // The helper is keyed by exception.Message. A null exception throws
            // NullReferenceException there, which the general catch logs. With only Timeout and
            // general catches, argument exceptions are logged without a type prefix. Nothing is
            // flushed here, so sending follows the channel's own schedule.
            try
            {
                var deviceDetails = this.deviceProfile.GetDeviceProfile();
                var eventProperties = this.stannumHelper.ConstructRequestDetails(exception.Message, null, deviceDetails);
                this.ApplicationInsightsClient?.TrackException(exception, eventProperties);
            }
            catch (TimeoutException tmEx)
            {
                serilogManager.Error(stannumClientLogModule, "TimeoutException - Error while Sending Log Telemetry event, Exception:" + tmEx.Message);
            }
            catch (Exception tEx)
            {
                serilogManager.Error(stannumClientLogModule, "Error while Sending Log Telemetry event, Exception:" + tEx.Message);
            }
        }

        /// <summary>
        /// Differs from TrackException by handing the whole exception to the helper and flushing
        /// right away, waiting for the flush, so the item is sent before a terminating process exits.
        /// </summary>
        public void TrackFullException(Exception exception)
        {
            try
            {
                var deviceDetails = this.deviceProfile.GetDeviceProfile();
                // Uses the helper overload that takes the Exception object itself rather than its
                // message.
                var eventProperties = this.stannumHelper.ConstructRequestDetails(exception, null, deviceDetails);
                this.ApplicationInsightsClient?.TrackException(exception, eventProperties);
                // FlushTelemetry catches everything, so this Wait does not throw from a faulted
                // flush. It only blocks the caller for the flush plus the 2-second delay.
                FlushTelemetry().Wait();
            }
            catch (ArgumentNullException aEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentNullException - Error while Sending Log Telemetry event, Exception:" + aEx.Message);
            }
            catch (ArgumentException arEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentException - Error while Sending Log Telemetry event, Exception:" + arEx.Message);
            }
            catch (TimeoutException tmEx)
            {
                serilogManager.Error(stannumClientLogModule, "TimeoutException - Error while Sending Log Telemetry event, Exception:" + tmEx.Message);
            }
            catch (Exception tEx)
            {
                serilogManager.Error(stannumClientLogModule, "Error while Sending Log Telemetry event, Exception:" + tEx.Message);
            }
        }

        /// <summary>
        /// Behaves like TrackEvent(name, properties), with eventTag as the event name and
        /// eventValue as the caller's properties passed to the helper.
        /// </summary>
        public void CustomEvent(string eventTag, Dictionary<string, string> eventValue)
        {
            try
            {
                var deviceDetails = this.deviceProfile.GetDeviceProfile();
                var eventProperties = this.stannumHelper.ConstructRequestDetails(eventTag, eventValue, deviceDetails);

                this.ApplicationInsightsClient?.TrackEvent(eventTag, eventProperties);
            }
            catch (ArgumentNullException aEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentNullException - Error while Sending Log Telemetry event, Exception:" + aEx.Message);
            }
            catch (ArgumentException arEx)
            {
                serilogManager.Error(stannumClientLogModule, "ArgumentException - Error while Sending Log Telemetry event, Exception:" + arEx.Message);
            }
            catch (TimeoutException tmEx)
            {
                serilogManager.Error(stannumClientLogModule, "TimeoutException - Error while Sending Log Telemetry event, Exception:" + tmEx.Message);
            }
            catch (Exception tEx)
            {
                serilogManager.Error(stannumClientLogModule, "Error while Sending Log Telemetry event, Exception:" + tEx.Message);
            }
        }
    }
}
