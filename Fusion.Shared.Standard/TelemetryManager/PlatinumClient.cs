namespace Fusion.Shared.Standard.TelemetryManager
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Fusion.Shared.Standard.Contracts;
    using Fusion.Shared.Standard.LogManager;
    using Fusion.Shared.Standard.Utilities;
    using Newtonsoft.Json;
    using Windows.Storage;

    /// <summary>
    /// Platinum client
 /// </summary>
    public class PlatinumClient : IPlatinumClient
    {
        /// <summary>Platinum client log module</summary> 
        private static readonly string platinumClientLogModule = typeof(PlatinumClient).Name;

        /// <summary>Log manager</summary> 
        private readonly ISerilogManager log;

        /// <summary>Platinum helper</summary> 
        private readonly IPlatinumHelper platinumHelper;

        /// <summary>Hmac helper</summary> 
        private readonly IHmacHelper hmacHelper;

        /// <summary>Device Profile </summary> 
        private readonly IDeviceProfile deviceProfile;

        /// <summary>Local setting</summary> 
        private readonly ILocalSettingsHelper localSettingsHelper;

        /// <summary>Network utility</summary> 
        private readonly INetworkUtility networkUtility;

        /// <summary>Platinum config</summary> 
        private IPlatinumConfig platinumConfig;

        /// <summary>Platinum queue</summary> 
        private readonly PlatinumEventsQueue platinumEventQueue;

        /// <summary>Platinum buffered events</summary> 
        private List<Dictionary<string, Dictionary<string, string>>> platinumBufferedEventsList;

        /// <summary>Guards each use of the buffered events list, which log calls reach from several threads</summary>
        private readonly object bufferedEventsLock = new object();

        /// <summary>Lets one caller at a time read, delete and send the buffer file</summary>
        private readonly SemaphoreSlim bufferFileLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Gets or sets a value indicating whether platinum logging is disabled
        /// </summary>
        public bool IsPLADisabled { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlatinumClient"/> class
     /// </summary>
     /// <param name="serilogManager">LogHelper in Shared library</param>
        /// <param name="platinumConfig">Platinum configuration</param>
        /// <param name="platinumHelper">Platinum helper</param>
        /// <param name="hmacHelper">Hmac helper</param>
        /// <param name="networkUtility">Network utility</param>
        /// <param name="deviceProfile">Device Profile</param>
        /// <param name="localSettingsHelper">Local setting helper</param>
        public PlatinumClient(ISerilogManager serilogManager, IPlatinumConfig platinumConfig, IPlatinumHelper platinumHelper, IHmacHelper hmacHelper, INetworkUtility networkUtility, IDeviceProfile deviceProfile, ILocalSettingsHelper localSettingsHelper)
        {
            this.log = serilogManager;
            this.platinumConfig = platinumConfig;
            this.platinumHelper = platinumHelper;
            this.hmacHelper = hmacHelper;
            this.networkUtility = networkUtility;
            this.deviceProfile = deviceProfile;
            this.localSettingsHelper = localSettingsHelper;
            // Takes the network state once, when the client is built. Sending itself checks the
            // network utility again on every attempt.
            this.platinumEventQueue = new PlatinumEventsQueue { NetworkStatus = this.networkUtility.IsNetworkAvailable };
            this.IsPLADisabled = this.platinumConfig.GetPlatinumConfig().DisablePLA;
            if (this.platinumBufferedEventsList == null)
            {
                this.platinumBufferedEventsList = new List<Dictionary<string, Dictionary<string, string>>>();
            }
        }

        /// <summary>
        /// Log complex event details to Platinum
        /// </summary>
        /// <param name="eventTag">Logs complex event tag</param>
        /// <param name="eventValue">Complex event Value</param>
        public void LogComplexEvent(string eventTag, Dictionary<string, string> eventValue)
        {
            // Fire-and-forget: the caller returns at once and the result is discarded. Failures
            // are caught and logged inside SendEventAndRemoveFromQueue, so none reach the caller.
            Task.Run(() =>
            {
                return this.LogComplexEventAsync(eventTag, eventValue);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Log complex event details to Platinum
        /// </summary>
        /// <param name="eventTag">Logs complex event tag</param>
        /// <param name="eventValue">Complex event Value</param>
        /// <returns>Returns bool value</returns>
        public async Task<bool> LogComplexEventAsync(string eventTag, Dictionary<string, string> eventValue)
        {
            return await this.LogComplexEventInternal("LogComplexEvent", eventTag, eventValue);
        }

        /// <summary>
        /// Performs an operation asynchronously to LogComplexEvent
        /// </summary>
        /// <param name="eventAction">Complex event Action</param>
        /// <param name="eventTag">Complex event Name</param>
        /// <param name="eventValue">Complex event Value</param> 
        private async Task<bool> LogComplexEventInternal(string eventAction, string eventTag, Dictionary<string, string> eventValue)
        {
            Dictionary<string, Dictionary<string, string>> thisPlatinumEvents = new Dictionary<string, Dictionary<string, string>>();
            thisPlatinumEvents.Add(eventAction, this.platinumHelper.ConstructComplexRequestDetails(null, eventTag, eventValue));
            return await this.SendEventAndRemoveFromQueue(thisPlatinumEvents);
        }

        /// <summary>
        /// Logs the logevent
        /// </summary>
        /// <param name="message">string value</param>
        public void LogEvent(string message)
        {
            Task.Run(() =>
            {
                return this.LogEventAsync(message);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Logs the logevent
        /// </summary>
        /// <param name="message">string value</param>
        /// <returns>Returns bool</returns>
        public async Task<bool> LogEventAsync(string message)
        {
            return await this.LogEventInternal("LogEvent", message);
        }

        /// <summary>
        /// Logs the logevent Internal method
        /// </summary>
        /// <param name="eventAction">Event Action</param>
        /// <param name="message">message value</param>
        /// <returns>Returns bool</returns>
        private async Task<bool> LogEventInternal(string eventAction, string message)
        {
            Dictionary<string, Dictionary<string, string>> thisPlatinumEvents = new Dictionary<string, Dictionary<string, string>>();
            thisPlatinumEvents.Add(eventAction, this.platinumHelper.ConstructRequestDetails(null, message));
            return await this.SendEventAndRemoveFromQueue(thisPlatinumEvents);
        }

        /// <summary>
        /// Log event to platinum
        /// </summary>
        /// <param name="eventTag">Event tag</param>
        /// <param name="eventValue">Event value</param>
        public void LogAppCloseEvent(string eventTag, Dictionary<string, string> eventValue)
        {
            Dictionary<string, Dictionary<string, string>> thisPlatinumEvents = new Dictionary<string, Dictionary<string, string>>();
            thisPlatinumEvents.Add("LogComplexEvent", this.platinumHelper.ConstructComplexRequestDetails(null, eventTag, eventValue));
            // Not sent now. The event stays in the in-memory list until
            // CreatePlatinumBufferDataAsync writes it to the file or a buffered send delivers it.
            lock (this.bufferedEventsLock)
            {
                this.platinumBufferedEventsList.Add(thisPlatinumEvents);
            }
        }

        /// <summary>
        /// Log event for metric tlemetry
        /// </summary>
        /// <param name="eventTag">Event tag</param>
        /// <param name="eventValue">Event value</param>
        public void LogMetricEvent(string eventTag, string eventValue)
        {
            Task.Run(() =>
            {
                return this.LogMetricEventAsync(eventTag, eventValue);
            }).ConfigureAwait(false);
        }

        /// <summary>BGT test API</summary>
        /// <param name="eventTag">Event tag value</param>
        /// <param name="eventValue">Event Value</param>
        public async Task LogMetricBGTEvent(string eventTag, string eventValue)
        {
            await LogMetricEventAsync(eventTag, eventValue);
        }

        /// <summary>
        /// Log event for metric tlemetry
        /// </summary>
        /// <param name="eventTag">Event tag</param>
        /// <param name="eventValue">Event value</param> 
        public async Task<bool> LogMetricEventAsync(string eventTag, string eventValue)
        {
            return await this.LogMetricEventInternal("LogMetricEvent", eventTag, eventValue);
        }

        /// <summary>
        /// Log event for metric telemetry
        /// </summary>
        /// <param name="eventAction">Event Action</param>
        /// <param name="eventTag">Event tag</param>
        /// <param name="eventValue">Event value</param>
        /// <returns>Returns bool</returns>
        private async Task<bool> LogMetricEventInternal(string eventAction, string eventTag, string eventValue)
        {
            Dictionary<string, Dictionary<string, string>> thisPlatinumEvents = new Dictionary<string, Dictionary<string, string>>();
            thisPlatinumEvents.Add(eventAction, this.platinumHelper.ConstructMetricRequestDetails(null, eventTag, eventValue));
            return await this.SendEventAndRemoveFromQueue(thisPlatinumEvents);
        }

        /// <summary>
        /// Log one time ping event
        /// </summary>
        public void LogOneTimePingEvent()
        {
            Task.Run(() =>
            {
                return this.LogOneTimePingEventAsync();
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Log one time ping events
        /// </summary>
        /// <returns>Returns bool</returns>
        public async Task<bool> LogOneTimePingEventAsync()
        {
            return await this.LogOneTimePingEventInternal("LogOneTimePing");
        }

        /// <summary>
        /// Log one time ping event internal method
        /// </summary>
        /// <param name="eventAction">Event Action</param> 
        /// <returns>Returns bool</returns>
        private async Task<bool> LogOneTimePingEventInternal(string eventAction)
        {
            Dictionary<string, Dictionary<string, string>> thisPlatinumEvents = new Dictionary<string, Dictionary<string, string>>();
            thisPlatinumEvents.Add(eventAction, this.platinumHelper.OneTimePingEventRequestDetails(null, "OTP"));
            return await this.SendEventAndRemoveFromQueue(thisPlatinumEvents);
        }

        /// <summary>
        /// Log heart beat event to platinum
        /// </summary>
        public async void LogHeartBeatEvent()
        {
            // This is async void, so callers cannot await it. LogHeartBeatEventAsync returns the
            // send result for callers that need it.
            await this.LogHeartBeatEventAsync();
        }

        /// <summary>
        /// Log heart beat event to platinum
        /// </summary>
        /// <returns>Return bool</returns>
        public async Task<bool> LogHeartBeatEventAsync()
        {
            return await this.LogHeartBeatEventInternal("LogHeartBeat");
        }

        /// <summary>
        /// Log heart beat event to platinum
        /// </summary>
        /// <param name="eventAction">Event Action</param>
        /// <returns>Return bool</returns>
        private async Task<bool> LogHeartBeatEventInternal(string eventAction)
        {
            Dictionary<string, Dictionary<string, string>> thisPlatinumEvents = new Dictionary<string, Dictionary<string, string>>();
            thisPlatinumEvents.Add(eventAction, this.platinumHelper.ConstructHeartBeatEventRequestDetails(null, "HB"));
            return await this.SendEventAndRemoveFromQueue(thisPlatinumEvents);
        }

        /// <summary>
        /// Reads the bufferAndsent
        /// </summary>
        public async void ReadBufferandSendAsync()
        {
            await this.bufferFileLock.WaitAsync();
            try
            {
                if (this.IsFileExists())
                {
                    var bufferedEventsText = await this.ReadBufferedContentAsync();
                    if (!string.IsNullOrEmpty(bufferedEventsText))
                    {
                        // The file is deleted before its contents are loaded. From here on the events
                        // exist only in memory until CreatePlatinumBufferDataAsync saves them again.
                        if (await this.DeleteBufferedFile())
                        {
                            //Load the buffered data 
                            this.LoadBufferedEvents(bufferedEventsText);

                            //Send the Events
                            await this.SendBufferedEvents(this.platinumBufferedEventsList);
                        }
                    }
                }
            }
            finally
            {
                this.bufferFileLock.Release();
            }
        }

        /// <summary>
        /// Loads the buffer file's events ahead of the events buffered in memory since it was written
        /// </summary>
        /// <param name="bufferedEventsText">Buffer file content</param>
        private void LoadBufferedEvents(string bufferedEventsText)
        {
            var bufferedEvents = JsonConvert.DeserializeObject<List<Dictionary<string, Dictionary<string, string>>>>(bufferedEventsText);
            var writtenEvents = new HashSet<string>(bufferedEvents.Select(bufferedEvent => JsonConvert.SerializeObject(bufferedEvent)));
            lock (this.bufferedEventsLock)
            {
                // The list still holds the events that were written, so only the others are kept.
                this.platinumBufferedEventsList = bufferedEvents.Concat(this.platinumBufferedEventsList.Where(bufferedEvent => !writtenEvents.Contains(JsonConvert.SerializeObject(bufferedEvent)))).ToList();
            }
        }

        /// <summary>
        /// Create the platinum buffered file
        /// </summary>
        /// <returns>Returns bool</returns>
        public async Task<bool> CreatePlatinumBufferDataAsync()
        {
            List<Dictionary<string, Dictionary<string, string>>> bufferedEvents;
            lock (this.bufferedEventsLock)
            {
                bufferedEvents = this.platinumBufferedEventsList.ToList();
            }

            // Writes nothing when the list is empty. Any existing file is then left as it was.
            return await this.CreateAppLocalFolder("Data", "pladata.dat", bufferedEvents);
        }

        /// <summary>
        /// Sends the event
        /// </summary>
        /// <param name="platinumEventContainers">Event containers</param>
        /// <returns>Returns bool</returns>
        private async Task<bool> SendEvents(Dictionary<string, Dictionary<string, string>> platinumEventContainers)
        {
            var result = false;

            ////Get device profile
            var deviceData = this.deviceProfile.GetDeviceProfile();

            // A fresh random string for each send. It is combined with the service tag to make the
            // HMAC, so every request carries a different signature.
            var entropy = this.hmacHelper.MakeRandomString();
            var serialNumber = deviceData.ServiceTag;
            var hmac = this.platinumHelper.GetHmac(entropy, serialNumber);

            ////Constructing endpointDetails
            var platinumEndPointDetails = this.platinumHelper.EndpointDetails(entropy, serialNumber, deviceData.GeoId);

            ////Verify if network and authentication token available
            if (this.networkUtility.IsNetworkAvailable)
            {
                if (this.platinumHelper.IsDeviceHeaderReady(deviceData))
                {
                    var platinumEndPointResponseDetails = this.platinumHelper.GenerateToken(entropy, serialNumber, deviceData.GeoId, hmac, platinumEndPointDetails);

                    // Each key is an action name such as "LogEvent". The same name is passed as
                    // the request kind. The key list is copied before the sends start.
                    foreach (var requestUri in platinumEventContainers.Keys.ToList())
                    {
                        var requestJson = this.platinumHelper.AddEventJsontoRequest(
                            platinumEventContainers[requestUri],
                            platinumEndPointResponseDetails);

                        // An empty request is skipped, and result keeps the value from the
                        // previous key.
                        if (requestJson.Count <= 0)
                        {
                            this.log.Debug(platinumClientLogModule, "Input Json array or platinum token generate api response is null");
                            continue;
                        }

                        // With several keys, the returned result reflects only the last key that
                        // was sent.
                        switch (requestUri)
                        {
                            case "LogOneTimePing":
                                result = await this.platinumHelper.SendEventToPlatinum(serialNumber, platinumEndPointResponseDetails["ApiUrl"], requestJson, requestUri);
                                // The one-time-ping flag is stored on every attempt, failures
                                // included. It is true only after a send succeeds.
                                this.localSettingsHelper.IsOTPSent = result;
                                break;
                            case "LogHeartBeat":
                            case "LogMetricEvent":
                            case "LogEvent":
                            case "LogComplexEvent":
                            default:
                                result = await this.platinumHelper.SendEventToPlatinum(serialNumber, platinumEndPointResponseDetails["ApiUrl"], requestJson, requestUri);
                                break;
                        }
                    }
                }
                else
                {
                    this.log.Debug(platinumClientLogModule, "Header is not ready for sending platinum events");
                }
            }

            return result;
        }

        /// <summary>
        /// Sends the event and remove from queue
        /// </summary>
        /// <param name="eventDetail">Event details</param>
        /// <returns>Returns bool</returns>
        private async Task<bool> SendEventAndRemoveFromQueue(Dictionary<string, Dictionary<string, string>> eventDetail)
        {
            var isBuffered = false;

            try
            {
                // When disabled, nothing is sent or buffered and the method returns false.
                if (!this.IsPLADisabled)
                {
                    // While a buffer file exists, the new event goes out after the stored events,
                    // and the outcome of the last send, the new event's, is returned.
                    if (this.IsFileExists())
                    {
                        await this.bufferFileLock.WaitAsync();
                        try
                        {
                            var bufferedEventsText = await this.ReadBufferedContentAsync();
                            if (!string.IsNullOrEmpty(bufferedEventsText) && await this.DeleteBufferedFile())
                            {
                                //Load the last buffered data 
                                this.LoadBufferedEvents(bufferedEventsText);

                                //Add recent event to list
                                lock (this.bufferedEventsLock)
                                {
                                    this.platinumBufferedEventsList.Add(eventDetail);
                                }

                                //Send the Events
                                isBuffered = await this.SendBufferedEvents(this.platinumBufferedEventsList);
                            }
                            else
                            {
                                // An empty buffer file, one that a concurrent send already took or
                                // one that could not be deleted keeps the event in memory.
                                lock (this.bufferedEventsLock)
                                {
                                    this.platinumBufferedEventsList.Add(eventDetail);
                                }
                            }
                        }
                        finally
                        {
                            this.bufferFileLock.Release();
                        }
                    }
                    else
                    {
                        // true means the service accepted the event. Despite its name, isBuffered
                        // is false when the event had to be kept.
                        isBuffered = await this.SendEvents(eventDetail);
                        if (!isBuffered)
                        {
                            // A failed send keeps the event only in memory. It reaches the file
                            // only when CreatePlatinumBufferDataAsync runs.
                            lock (this.bufferedEventsLock)
                            {
                                this.platinumBufferedEventsList.Add(eventDetail);
                            }
                        }
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                this.log.Debug(platinumClientLogModule, $"Error sending Platinum event, ArgumentNullException:{ex.Message},Inner Exception:{ex.InnerException}, Stack Trace:{ex.StackTrace}");
                this.log.Error(platinumClientLogModule, "Error sending Platinum event, ArgumentNullException:" + ex.Message);
            }
            catch (ArgumentException ex)
            {
                log.Debug(platinumClientLogModule, $"Error sending Platinum event, ArgumentException:{ex.Message},Inner Exception:{ex.InnerException}, Stack Trace:{ex.StackTrace}");
                log.Error(platinumClientLogModule, "Error sending Platinum event, ArgumentException:" + ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                log.Debug(platinumClientLogModule, $"Error sending Platinum event, InvalidOperationException:{ex.Message},Inner Exception:{ex.InnerException}, Stack Trace:{ex.StackTrace}");
                log.Error(platinumClientLogModule, "Error sending Platinum event, InvalidOperationException:" + ex.Message);
            }
            catch (Exception ex)
            {
                log.Debug(platinumClientLogModule, $"Error sending Platinum event,Exception:{ex.Message},Inner Exception:{ex.InnerException}, Stack Trace:{ex.StackTrace}");
                log.Error(platinumClientLogModule, "Error sending Platinum event, Exception:" + ex.Message);
            }
            return isBuffered;
        }

        /// <summary>
        /// Send buffered events
        /// </summary>
        /// <param name="lstbufferedEventDetails">Buffered events list</param>
        /// <returns>Returns bool</returns>
        private async Task<bool> SendBufferedEvents(List<Dictionary<string, Dictionary<string, string>>> lstbufferedEventDetails)
        {
            var result = false; 
            if (!this.IsPLADisabled)
            {
                // Loops over a copy, because the list passed in is usually
                // this.platinumBufferedEventsList, which shrinks inside the loop.
                Dictionary<string, Dictionary<string, string>>[] bufferedEvents;
                lock (this.bufferedEventsLock)
                {
                    bufferedEvents = lstbufferedEventDetails.ToArray();
                }

                foreach (var dicPlatinumEvents in bufferedEvents)
                {
                    result = await this.SendEvents(dicPlatinumEvents);
                    if (result)
                    {
                        // Contains and Remove compare dictionaries by reference. Only the very
                        // instance that was sent is removed, never an equal copy.
                        lock (this.bufferedEventsLock)
                        {
                            if (this.platinumBufferedEventsList.Contains(dicPlatinumEvents))
                            {
                                this.platinumBufferedEventsList.Remove(dicPlatinumEvents);
                            }
                        }
                    }
                }
            }

            // Reports only the last event's outcome, and false for an empty list.
            return result;
        }

        /// <summary>
        /// check file exists
        /// </summary>
        /// <returns>Returns bool</returns>
        private bool IsFileExists()
        {
            // This relative path must match the "Data" folder and "pladata.dat" file used by
            // CreatePlatinumBufferDataAsync, ReadBufferedContentAsync and DeleteBufferedFile.
            return File.Exists(Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, "Data", "pladata.dat"));
        }

        /// <summary>
        /// Read buffered content from Platinum client
        /// </summary>
        /// <returns>Read buffered content</returns>
        private async Task<string> ReadBufferedContentAsync()
        {
            string textContents = string.Empty;
            if (this.IsFileExists())
            {
                // Callers hold bufferFileLock, so no send deletes the file between the existence
                // check and this call.
                var pladataFile = await ApplicationData.Current.LocalFolder.GetFileAsync(Path.Combine("Data", "pladata.dat"));
                textContents = await FileIO.ReadTextAsync(pladataFile);
            }

            return textContents;
        }

        /// <summary>
        /// Creates the folder in local AppData and writes the file contents to it
        /// </summary>
        /// <param name="folderName">folder name</param>
        /// <param name="fileName">file name</param>
        /// <param name="fileContents">file content</param>
        /// <returns>Returns bool</returns>
        private async Task<bool> CreateAppLocalFolder(string folderName, string fileName, List<Dictionary<string, Dictionary<string, string>>> fileContents)
        {
            var created = false;

            // An empty list writes no file at all.
            if (fileContents.Count > 0)
            {
                var myFolder = await ApplicationData.Current.LocalFolder.CreateFolderAsync(folderName, CreationCollisionOption.OpenIfExists);

                // OpenIfExists reuses an existing file. WriteTextAsync then replaces its whole
                // content with the current list.
                var myFile = await myFolder.CreateFileAsync(fileName, CreationCollisionOption.OpenIfExists);
                await FileIO.WriteTextAsync(myFile, JsonConvert.SerializeObject(fileContents));
                created = true;
            }

            return created;
        }

        /// <summary>
        /// Delete buffered file from local AppData
        /// </summary>
        /// <returns>Returns bool</returns>
        private async Task<bool> DeleteBufferedFile()
        {
            bool status = false;
            try
            {
                // File.Delete does not throw when the file is already missing. It does throw
                // DirectoryNotFoundException when the Data folder is missing, and that case
                // returns false.
                File.Delete(Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, "Data", "pladata.dat"));
                status = true;
            }
            catch (ArgumentNullException ex)
            {
                this.log.Error(platinumClientLogModule, "Deletion of Buffered File failed - ArgumentNullException - " + ex.Message);
            }
            catch (ArgumentException ex)
            {
                this.log.Error(platinumClientLogModule, "Deletion of Buffered File failed - ArgumentException - " + ex.Message);
            }
            catch (DirectoryNotFoundException ex)
            {
                this.log.Error(platinumClientLogModule, "Deletion of Buffered File failed - DirectoryNotFoundException - " + ex.Message);
            }
            catch (PathTooLongException ex)
            {
                this.log.Error(platinumClientLogModule, "Deletion of Buffered File failed - PathTooLongException - " + ex.Message);
            }
            catch (IOException ex)
            {
                this.log.Error(platinumClientLogModule, "Deletion of Buffered File failed - IOException - " + ex.Message);
            }
            catch (NotSupportedException ex)
            {
                this.log.Error(platinumClientLogModule, "Deletion of Buffered File failed - NotSupportedException - " + ex.Message);
            }
            catch (UnauthorizedAccessException ex)
            {
                this.log.Error(platinumClientLogModule, "Deletion of Buffered File failed - UnauthorizedAccessException - " + ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                this.log.Error(platinumClientLogModule, "Deletion of Buffered File failed - InvalidOperationException - " + ex.Message);
            }
            catch (Exception ex)
            {
                this.log.Error(platinumClientLogModule, ex.Message);
            }

            return status;
        }

        /// <summary>
        /// Add metric event to buffer
        /// </summary>
        /// <param name="eventTag">Event tag</param>
        /// <param name="eventValue">Event value</param>
        public void AddMetricEventToBuffer(string eventTag, string eventValue)
        {
            Dictionary<string, Dictionary<string, string>> thisPlatinumEvents = new Dictionary<string, Dictionary<string, string>>();
            thisPlatinumEvents.Add("LogMetricEvent", this.platinumHelper.ConstructMetricRequestDetails(null, eventTag, eventValue));
            // Buffered only, never sent here. It waits for a later buffered send or for the file
            // write.
            lock (this.bufferedEventsLock)
            {
                this.platinumBufferedEventsList.Add(thisPlatinumEvents);
            }
        }

        /// <summary>
        /// Adds event to buffer
        /// </summary>
        /// <param name="message">Event message</param>
        public void AddEventToBuffer(string message)
        {
            Dictionary<string, Dictionary<string, string>> thisPlatinumEvents = new Dictionary<string, Dictionary<string, string>>();
            thisPlatinumEvents.Add("LogEvent", this.platinumHelper.ConstructRequestDetails(null, message));
            // Same as AddMetricEventToBuffer: the event is kept in memory and not sent.
            lock (this.bufferedEventsLock)
            {
                this.platinumBufferedEventsList.Add(thisPlatinumEvents);
            }
        }

    }
}
