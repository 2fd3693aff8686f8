/*
 * Builds device telemetry events and sends them to a Platinum HTTP service. GenerateToken posts
 * endpoint details with a key header and an optional HMAC header to a token path and returns the
 * parsed response. The Construct and event-detail methods stamp the current device profile with a
 * UTC time, tag and value, and serialize it into an EventJson entry. AddEventJsontoRequest merges
 * that entry into a token response, and SendEventToPlatinum can post such a dictionary to a direct
 * API URL. HMACs sign an entropy string and a serial number with the configured secret. The HTTP
 * methods log their failures and return an empty result or false, while the builders rethrow.
 */
using Fusion.Shared.Standard.Contracts;
using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;


namespace Fusion.Shared.Standard.TelemetryManager
{
    /// <summary>
    /// Holds only injected services and no per-call state. Each HTTP method creates, configures and
    /// disposes its own HttpClient, so headers, base address and timeout never carry over from one
    /// call to the next.
    /// </summary>
    public class PlatinumHelper : IPlatinumHelper
    {
        /// <summary>
        /// Takes every diagnostic in this class; most failure paths write a detailed Debug entry
        /// with inner exception and stack trace, then a shorter Error entry.
        /// </summary>
        private ISerilogManager log;
        /// <summary>
        /// Settings are fetched through GetPlatinumConfig each time they are used rather than
        /// cached here, so every call sees whatever that returns at that moment.
        /// </summary>
        private IPlatinumConfig platinumConfig;
        /// <summary>
        /// Supplies both the random entropy string and the HMAC computation; GetHmac and
        /// SendEventToPlatinum both sign the entropy and serial number pair with it.
        /// </summary>
        private readonly IHmacHelper hmacHelper;
        /// <summary>
        /// Supplies the DeviceProfile that every event builder stamps and serializes, and the
        /// fallback values used by ResolveHeaderNulls.
        /// </summary>
        private readonly IDeviceProfile deviceProfile;

        /// <summary>
        /// Class name used as the log source on every log call.
        /// </summary>
        private static readonly string platinumHelperLogModule = typeof(PlatinumHelper).Name;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlatinumHelper"/> class.
        /// </summary>
        /// <param name="serilogManager">The serilog manager object.</param>
        /// <param name="platinumConfig">The platinum configuration object.</param>
        /// <param name="deviceProfile">The device profile object.</param>
        public PlatinumHelper(ISerilogManager serilogManager, IPlatinumConfig platinumConfig, IHmacHelper hmacHelper, IDeviceProfile deviceProfile)
        {
            // No argument is checked for null, so a missing service fails only when a method first
            // uses it.
            log = serilogManager;
            this.platinumConfig = platinumConfig;
            this.hmacHelper = hmacHelper;
            this.deviceProfile = deviceProfile;
        }

        /// <summary>
        /// To get generate the hmac.
        /// </summary>
        /// <param name="entropy">The entropy value</param>
        /// <param name="serialNumber">The device serial number</param>
        public string GetHmac(string entropy, string serialNumber)
        {
            // Signs exactly two pairs, Entropy and SerialNumber, with PlaSecret.
            // SendEventToPlatinum builds the same two-entry input inline, so any change to the
            // signed fields has to be made in both places.
            return hmacHelper.GenerateHmac(platinumConfig.GetPlatinumConfig().PlaSecret, new Dictionary<string, string>() { { "Entropy", entropy }, { "SerialNumber", serialNumber } });
        }

        /// <summary>
        /// Contruct the platinum end point details.
        /// </summary>
        /// <param name="entropy">The entropy value</param>
        /// <param name="serialNumber">The device serial number</param>
        /// <param name="geoId">The device geo id</param>
        public Dictionary<string, string> EndpointDetails(string entropy, string serialNumber, string geoId)
        {
            // If this dictionary is passed to GenerateToken as endPointRequest, these three key
            // names become the JSON property names of the posted body.
            return new Dictionary<string, string>() { { "Entropy", entropy }, { "SerialNumber", serialNumber }, { "GeoID", geoId } };
        }

        /// <summary>
        /// Gets the token from platinum service.
        /// </summary>
        /// <param name="entropy">The entropy value</param>
        /// <param name="serialNumber">The device serial number</param>
        /// <param name="geoId">The device geo id</param>
        /// <param name="hmac">The value of hmac</param>
        /// <param name="endPointRequest">The endpoint request details</param>
        /// <returns>A dictionary object contains token and other relevalt details</returns>
        public Dictionary<string, string> GenerateToken(string entropy, string serialNumber, string geoId, string hmac, Dictionary<string, string> endPointRequest)
        {
            // Stays empty unless a success response body is read, so every failure path ends with
            // an empty string reaching the deserializer below.
            string responseContent = string.Empty;
            // Overwritten by the local function once the post completes, so the else branch logs
            // the real response, whose text includes its status code.
            HttpResponseMessage responseMessage = new HttpResponseMessage();
            try
            {
                using (var httpClient = new HttpClient())
                {
                    // The key header is added only when the key is non-empty; an unset key means
                    // no PlatinumAuthorizationKey header is sent at all.
                    if (!string.IsNullOrEmpty(platinumConfig.GetPlatinumConfig().PlaKey))
                    {
                        log.Debug(platinumHelperLogModule, "Authorization key is set");
                        httpClient.DefaultRequestHeaders.Add("PlatinumAuthorizationKey", platinumConfig.GetPlatinumConfig().PlaKey);
                    }
                    // Same rule for the HMAC: a null or empty value sends no PlatinumHmac header.
                    if (!string.IsNullOrEmpty(hmac))
                    {
                        log.Debug(platinumHelperLogModule, "HMAC is set");
                        httpClient.DefaultRequestHeaders.Add("PlatinumHmac", hmac);
                    }

                    // The Uri constructor throws for a null or relative PlaUri; the null case
                    // reaches the ArgumentNullException handler, a malformed string reaches the
                    // general handler.
                    httpClient.BaseAddress = new Uri(platinumConfig.GetPlatinumConfig().PlaUri);
                    log.Debug(platinumHelperLogModule, "BaseAddress - " + platinumConfig.GetPlatinumConfig().PlaUri);

                    // The TimeSpan arguments are hours, minutes and seconds, so a service slower
                    // than three seconds cancels the post.
                    httpClient.Timeout = new TimeSpan(0, 0, 3);
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // The whole endPointRequest dictionary becomes a flat JSON object with its
                    // keys as property names.
                    string requestContent = JsonConvert.SerializeObject(endPointRequest);
                    log.Debug(platinumHelperLogModule, "{0}", "Request Content is - " + requestContent);
                    var content = new StringContent(requestContent);
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    // A local function so that its assignment to the outer responseMessage is
                    // still visible after the wait, when the else branch logs it.
                    async Task<HttpResponseMessage> GetToken()
                    {
                        responseMessage = await httpClient.PostAsync("api/v2/direct/GetToken", content);
                        return responseMessage;
                    }

                    // Task.Run starts the post on the thread pool, and reading Result blocks this
                    // thread until it finishes. If the post fails, Result throws an
                    // AggregateException wrapping the real error, so timeouts and request failures
                    // from the post land in the AggregateException handler rather than the
                    // specific ones.
                    var postResult = Task.Run(() => GetToken());
                    // The task is already complete after the first read of Result, so the later
                    // reads return the same message without waiting again.
                    if (postResult.Result != null && postResult.Result.IsSuccessStatusCode)
                    {
                        // The body is also read by blocking on Result; it is kept as raw text and
                        // parsed only at the end.
                        responseContent = postResult.Result.Content.ReadAsStringAsync().Result;
                        log.Debug(platinumHelperLogModule, "Token generated");
                    }
                    else
                    {
                        // responseMessage is the message assigned by the local function; it covers
                        // a non-success status.
                        log.Debug(platinumHelperLogModule, "{0}", responseMessage.ToString());
                        log.Info(platinumHelperLogModule, string.Format("{0} : {1}", "Token response", System.Net.WebExceptionStatus.ReceiveFailure), false);
                    }
                }
            }
            catch (TaskCanceledException ex)
            {
                // Only failures thrown outside the Result read, such as header or configuration
                // errors, match this and the other specific handlers.
                log.Debug(platinumHelperLogModule, string.Format("TaskCanceledException - {0}, {1}:{2}, {3}:{4},  {5}:{6}", "Error while generating telemetry token", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, "TaskCanceledException - Error while generating telemetry token. API call timeout.");
            }
            catch (ArgumentNullException ex)
            {
                log.Debug(platinumHelperLogModule, string.Format("ArgumentNullException - {0}, {1}:{2}, {3}:{4},  {5}:{6}", "Error while generating telemetry token", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, "ArgumentNullException - Error while generating telemetry token. API call timeout.");
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Debug(platinumHelperLogModule, string.Format("ArgumentOutOfRangeException - {0}, {1}:{2}, {3}:{4},  {5}:{6}", "Error while generating telemetry token", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, "ArgumentOutOfRangeException - Error while generating telemetry token. API call timeout.");
            }
            catch (ObjectDisposedException ex)
            {
                // ObjectDisposedException derives from InvalidOperationException, so this handler
                // has to come before that one.
                log.Debug(platinumHelperLogModule, string.Format("ObjectDisposedException - {0}, {1}:{2}, {3}:{4},  {5}:{6}", "Error while generating telemetry token", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, "ObjectDisposedException - Error while generating telemetry token. API call timeout.");
            }
            catch (InvalidOperationException ex)
            {
                log.Debug(platinumHelperLogModule, string.Format("InvalidOperationException - {0}, {1}:{2}, {3}:{4},  {5}:{6}", "Error while generating telemetry token", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, "InvalidOperationException - Error while generating telemetry token. API call timeout.");
            }
            catch (HttpRequestException ex)
            {
                log.Debug(platinumHelperLogModule, string.Format("HttpRequestException - {0}, {1}:{2}, {3}:{4},  {5}:{6}", "Error while generating telemetry token", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, "HttpRequestException - Error while generating telemetry token. API call timeout.");
            }
            catch (AggregateException ex)
            {
                // Wraps whatever the post itself threw when it surfaces through Result; the real
                // cause is in the InnerException logged in the Debug entry.
                log.Debug(platinumHelperLogModule, string.Format("AggregateException - {0}, {1}:{2}, {3}:{4},  {5}:{6}", "Error while generating telemetry token", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, "AggregateException - Error while generating telemetry token. API call timeout.");
            }
            catch (Exception ex)
            {
                // Also takes a malformed PlaUri, because UriFormatException matches none of the
                // handlers above.
                log.Debug(platinumHelperLogModule, string.Format("{0}, {1}:{2}, {3}:{4},  {5}:{6}", "Error while generating telemetry token", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, "Error while generating telemetry token, Exception:" + ex.Message);
            }
            // Runs outside the try, so a body that cannot be read as a string-to-string map throws
            // to the caller instead of being logged.
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(responseContent);
        }

        #region Direct API Related Methods

        /// <summary>
        /// Constructs the Metric type event json.
        /// </summary>
        /// <param name="endPoint">The existing request details which has deviceHeader jojnt with hmac request object.</param>
        /// <param name="eventMessage">The event Message.</param>
        /// <param name="eventValue">The event Value.</param>
        /// <returns>A construted complex request object </returns>
        public Dictionary<string, string> ConstructMetricRequestDetails(Dictionary<string, string> endPoint, string eventMessage, string eventValue)
        {
            // The returned dictionary has exactly one entry, EventJson.
            Dictionary<string, string> requestDetails = new Dictionary<string, string>();
            // The returned profile is modified in place with the event fields before it is
            // serialized.
            DeviceProfile deviceProfileObj = deviceProfile.GetDeviceProfile();
            // Local time is converted to UTC and formatted to the millisecond. The ':' in a custom
            // format is the culture's time separator, so fixing en-US keeps the output from
            // varying with the machine's culture.
            deviceProfileObj.EventCreatedUtc = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.GetCultureInfo("en-US"));
            deviceProfileObj.EventTag = eventMessage;
            deviceProfileObj.EventValue = eventValue;
            try
            {
                // Null properties are left out of the JSON; empty strings are kept.
                var devHeaderJson = JsonConvert.SerializeObject(deviceProfileObj, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                requestDetails.Add("EventJson", devHeaderJson);
            }
            catch (ArgumentNullException)
            {
                // Every handler rethrows with the original stack, so a failure reaches the caller
                // and no dictionary is returned.
                requestDetails = null;
                throw;
            }
            catch (ArgumentException)
            {
                requestDetails = null;
                throw;
            }
            catch (Exception)
            {
                requestDetails = null;
                throw;
            }
            return requestDetails;
        }
        /// <summary>
        /// Constructs the complex type event json.
        /// </summary>
        /// <param name="endPoint">The existing request details which has deviceHeader jojnt with hmac request object.</param>
        /// <param name="eventMessage">The event Message.</param>
        /// <param name="eventValue">The event Value.</param>
        /// <returns>A construted complex request object </returns>
        public Dictionary<string, string> ConstructComplexRequestDetails(Dictionary<string, string> endPoint, string eventMessage, Dictionary<string, string> eventValue)
        {
            // Same construction as ConstructMetricRequestDetails except for the type of the event
            // value.
            Dictionary<string, string> requestDetails = new Dictionary<string, string>();
            DeviceProfile deviceProfileObj = deviceProfile.GetDeviceProfile();
            deviceProfileObj.EventCreatedUtc = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.GetCultureInfo("en-US"));
            deviceProfileObj.EventTag = eventMessage;
            // The caller's whole dictionary goes into EventValue and is serialized inside
            // EventJson together with the profile.
            deviceProfileObj.EventValue = eventValue;
            try
            {
                var devHeaderJson = JsonConvert.SerializeObject(deviceProfileObj, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                requestDetails.Add("EventJson", devHeaderJson);
            }
            catch (ArgumentNullException)
            {
                // Rethrown as in the other builders, so the caller receives the exception instead
                // of a dictionary.
                requestDetails = null;
                throw;
            }
            catch (ArgumentException)
            {
                requestDetails = null;
                throw;
            }
            catch (Exception)
            {
                requestDetails = null;
                throw;
            }
            return requestDetails;
        }

        /// <summary>
        /// Constructs basic details object
        /// </summary>
        /// <returns>A construted request object </returns>
        public Dictionary<string, string> ConstructRequestDetails(Dictionary<string, string> endPoint, string eventMessage)
        {
            // Builds a tag-only event; the result again holds only EventJson.
            Dictionary<string, string> requestDetails = new Dictionary<string, string>();
            DeviceProfile deviceProfileObj = deviceProfile.GetDeviceProfile();
            deviceProfileObj.EventCreatedUtc = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.GetCultureInfo("en-US"));
            deviceProfileObj.EventTag =  eventMessage;
            // Set to empty rather than null so EventValue still appears in the JSON, since only
            // null properties are dropped.
            deviceProfileObj.EventValue = string.Empty;
            try
            {
                var devHeaderJson = JsonConvert.SerializeObject(deviceProfileObj, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                requestDetails.Add("EventJson", devHeaderJson);
            }
            catch (ArgumentNullException)
            {
                // Rethrown; the caller gets the exception and no dictionary.
                requestDetails = null;
                throw;
            }
            catch (ArgumentException)
            {
                requestDetails = null;
                throw;
            }
            catch (Exception)
            {
                requestDetails = null;
                throw;
            }
            return requestDetails;
        }
        /// <summary>
        /// Sending Each method via direct api
        /// </summary>
        /// <param name="serialNumber">serialNumber</param>
        /// <param name="directApiUrl">DirectApiUrl</param>
        /// <param name="requestDetails">requestDetails</param>
        /// <param name="requestAction">requestAction</param>
        /// <returns>success/error mesage</returns>
        public async Task<bool> SendEventToPlatinum(string serialNumber, string directApiUrl, Dictionary<string, string> requestDetails, string requestAction)
        {
            // Stays false unless a success status comes back; every exception path leaves it
            // false.
            bool sendSuccess = false;
            HttpResponseMessage responseMessage = new HttpResponseMessage();
            // Read once; the header below uses this value before the variable is reused for the
            // JSON fragment.
            string appKey = platinumConfig.GetPlatinumConfig().PlaKey;
            try
            {
                using (var httpClient = new HttpClient())
                {
                    // A fresh random entropy string for each send, used in the HMAC input and,
                    // when a key is set, in the body.
                    string entropy = hmacHelper.MakeRandomString();

                    // Without a key, no key header, no AppKey insertion and no Entropy or
                    // SerialNumber entries are added; only the HMAC header is still sent.
                    if (!string.IsNullOrEmpty(appKey))
                    {
                        httpClient.DefaultRequestHeaders.Add("PlatinumAuthorizationKey", appKey);

                        string eventJson;
                        if (requestDetails != null && requestDetails.TryGetValue("EventJson", out eventJson))
                        {
                            // Inserts an AppKey property in front of DAID by text replacement.
                            // Example: key K and EventJson {"DAID":"x"} become
                            // {"AppKey":"K","DAID":"x"}. Replace acts on every occurrence of DAID
                            // in the string, not only the property name.
                            if (!string.IsNullOrEmpty(eventJson) && eventJson.Contains("DAID"))
                            {
                                appKey = "AppKey\":\"" + appKey + "\",\"";
                                requestDetails["EventJson"] = eventJson.Replace("DAID", appKey + "DAID");
                            }
                            // These Adds change the caller's dictionary in place. If it already
                            // holds Entropy or SerialNumber, as when the same dictionary is sent
                            // twice, Add throws ArgumentException, which is handled below, and the
                            // send returns false.
                            requestDetails.Add("Entropy", entropy);
                            requestDetails.Add("SerialNumber", serialNumber);
                        }

                    }
                    // The HMAC input is the entropy and serial number, the same values placed in
                    // the body when the key is set.
                    var hmac = hmacHelper.GenerateHmac(platinumConfig.GetPlatinumConfig().PlaSecret, new Dictionary<string, string>() { { "Entropy", entropy }, { "SerialNumber", serialNumber } });
                    if (!string.IsNullOrEmpty(hmac))
                    {
                        httpClient.DefaultRequestHeaders.Add("PlatinumHmac", hmac);
                    }
                    // requestAction is a relative path resolved against this base, so a
                    // directApiUrl with no trailing slash loses its last path segment when the two
                    // are combined.
                    httpClient.BaseAddress = new Uri(directApiUrl);
                    // Three seconds, as in GenerateToken.
                    httpClient.Timeout = new TimeSpan(0, 0, 3);
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // Every entry, including the rewritten EventJson and any added Entropy and
                    // SerialNumber, is serialized as one flat JSON object.
                    var content = new StringContent(JsonConvert.SerializeObject(requestDetails));
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                    // Blocks on Result even though the method is async. A failure during the post
                    // arrives as AggregateException, which only the final general handler matches.
                    responseMessage = httpClient.PostAsync(requestAction, content).Result;
                    if (responseMessage.IsSuccessStatusCode)
                    {
                        log.Debug(platinumHelperLogModule, "Event sent to platinum Successfully");
                        sendSuccess = true;
                    }
                    else
                    {
                        log.Debug(platinumHelperLogModule, "Unable to sent event Sucessfully");
                        sendSuccess = false;
                    }
                }
            }
            catch (TimeoutException ex)
            {
                // Reached only when a TimeoutException is thrown directly, not wrapped by the
                // Result read.
                log.Debug(platinumHelperLogModule, string.Format("TimeoutException - {0}, {1}:{2}, {3}:{4}, {5}:{6}", "Error while Sending event to Platinum", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, @"TimeoutException - Error while Sending event to Platinum,
                    Exception:" + ex.Message);
            }
            catch (ArgumentNullException ex)
            {
                log.Debug(platinumHelperLogModule, string.Format("ArgumentNullException - {0}, {1}:{2}, {3}:{4}, {5}:{6}", "Error while Sending event to Platinum", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, @"ArgumentNullException - Error while Sending event to Platinum,
                    Exception:" + ex.Message);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Debug(platinumHelperLogModule, string.Format("ArgumentOutOfRangeException - {0}, {1}:{2}, {3}:{4}, {5}:{6}", "Error while Sending event to Platinum", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, @"ArgumentOutOfRangeException - Error while Sending event to Platinum,
                    Exception:" + ex.Message);
            }
            catch (ArgumentException ex)
            {
                // ArgumentNullException and ArgumentOutOfRangeException derive from
                // ArgumentException, so their handlers have to come first. This one also takes the
                // duplicate-key errors from the Adds above.
                log.Debug(platinumHelperLogModule, string.Format("ArgumentException - {0}, {1}:{2}, {3}:{4}, {5}:{6}", "Error while Sending event to Platinum", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, @"ArgumentException - Error while Sending event to Platinum,
                    Exception:" + ex.Message);
            }
            catch (ObjectDisposedException ex)
            {
                // Placed before InvalidOperationException, its base type, as the compiler
                // requires.
                log.Debug(platinumHelperLogModule, string.Format("ObjectDisposedException - {0}, {1}:{2}, {3}:{4}, {5}:{6}", "Error while Sending event to Platinum", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, @"ObjectDisposedException - Error while Sending event to Platinum,
                    Exception:" + ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                log.Debug(platinumHelperLogModule, string.Format("InvalidOperationException - {0}, {1}:{2}, {3}:{4}, {5}:{6}", "Error while Sending event to Platinum", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, @"InvalidOperationException - Error while Sending event to Platinum,
                    Exception:" + ex.Message);
            }
            catch (HttpRequestException ex)
            {
                log.Debug(platinumHelperLogModule, string.Format("HttpRequestException - {0}, {1}:{2}, {3}:{4}, {5}:{6}", "Error while Sending event to Platinum", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, @"HttpRequestException - Error while Sending event to Platinum,
                    Exception:" + ex.Message);
            }
            catch (Exception ex)
            {
                // Catches AggregateException from the Result read, a malformed directApiUrl and
                // anything else not listed above.
                log.Debug(platinumHelperLogModule, string.Format("{0}, {1}:{2}, {3}:{4}, {5}:{6}", "Error while Sending event to Platinum", "Exception", ex.Message, "Inner Exception", ex.InnerException, "Stack Trace", ex.StackTrace));
                log.Error(platinumHelperLogModule, @"Error while Sending event to Platinum,
                    Exception:" + ex.Message);
            }
            // Only a completed post with a success status reports true.
            return sendSuccess;
        }

        /// <summary>
        /// Constructs the ping event request details for Direct API.
        /// </summary>
        /// <param name="endPoint">The existing request details which has deviceHeader jojnt with hmac request object.</param>
        /// <param name="eventTag">The event Tag.</param>
        /// <returns>A construted complex request object </returns>
        public Dictionary<string, string> OneTimePingEventRequestDetails(Dictionary<string, string> endPoint, string eventTag)
        {
            // Starts empty, so a null endPoint yields a dictionary holding only EventJson.
            Dictionary<string, string> requestDetails = new Dictionary<string, string>();
            DeviceProfile deviceProfileObj = deviceProfile.GetDeviceProfile();
            deviceProfileObj.EventCreatedUtc = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.GetCultureInfo("en-US"));
            deviceProfileObj.EventTag = eventTag;
            // The event value is the application version read from the same profile.
            deviceProfileObj.EventValue = deviceProfileObj.ApplicationVersion;
            try
            {
                var devHeaderJson = JsonConvert.SerializeObject(deviceProfileObj, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                // Copies every endPoint entry except ApiUrl into a new dictionary, so the caller's
                // dictionary is not changed. If endPoint already holds EventJson, the Add below
                // throws ArgumentException, which is rethrown.
                if (endPoint != null)
                    requestDetails = endPoint.Keys.Where(key => key != "ApiUrl")
                                              .ToDictionary(key => key, key => endPoint[key]);

                requestDetails.Add("EventJson", devHeaderJson);
            }
            catch (ArgumentNullException)
            {
                // Rethrown; no partial dictionary reaches the caller.
                requestDetails = null;
                throw;
            }
            catch (ArgumentException)
            {
                requestDetails = null;
                throw;
            }
            catch (Exception)
            {
                requestDetails = null;
                throw;
            }
            return requestDetails;
        }

        /// <summary>
        /// Constructs the heart beat event request details for Direct API.
        /// </summary>
        /// <param name="endPoint">The existing request details which has deviceHeader jojnt with hmac request object.</param>
        /// <param name="eventTag">The event Tag.</param>
        /// <returns>A construted complex request object</returns>
        public Dictionary<string, string> ConstructHeartBeatEventRequestDetails(Dictionary<string, string> endPoint, string eventTag)
        {
            // Same construction as OneTimePingEventRequestDetails: the endPoint entries except
            // ApiUrl, plus EventJson with the application version as event value. Only the tag
            // supplied by the caller differs.
            Dictionary<string, string> requestDetails = new Dictionary<string, string>();
            DeviceProfile deviceProfileObj = deviceProfile.GetDeviceProfile();
            deviceProfileObj.EventCreatedUtc = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.GetCultureInfo("en-US"));
            deviceProfileObj.EventTag = eventTag;
            deviceProfileObj.EventValue = deviceProfileObj.ApplicationVersion;
            try
            {
                var devHeaderJson = JsonConvert.SerializeObject(deviceProfileObj, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                if (endPoint != null)
                    requestDetails = endPoint.Keys.Where(key => key != "ApiUrl")
                                              .ToDictionary(key => key, key => endPoint[key]);

                requestDetails.Add("EventJson", devHeaderJson);
            }
            catch (ArgumentNullException)
            {
                requestDetails = null;
                throw;
            }
            catch (ArgumentException)
            {
                requestDetails = null;
                throw;
            }
            catch (Exception)
            {
                requestDetails = null;
                throw;
            }
            return requestDetails;
        }

        /// <summary>
        /// Merges the token response entries with one resolved EventJson entry. Example: a token
        /// response with two keys gives a three-entry result, token entries first.
        /// </summary>
        public Dictionary<string, string> AddEventJsontoRequest(Dictionary<string, string> eventJsonDetails, Dictionary<string, string> platinumendpointResponse)
        {
            // Returned empty, not null, when either input is null; those cases are only logged.
            Dictionary<string, string> finalRequest = new Dictionary<string, string>();
            DeviceProfile deviceProfileObj = deviceProfile.GetDeviceProfile();
            if (eventJsonDetails == null)
                log.Debug(platinumHelperLogModule, "{0}", "Adding current Event to platinum response json array is empty");
            else if (platinumendpointResponse == null)
                log.Debug(platinumHelperLogModule, "{0}", "Platinum generate token response is empty");
            else
            {
                // eventJsonDetails is replaced by a one-entry dictionary holding EventJson,
                // whatever keys it had before.
                eventJsonDetails = ResolveHeaderNulls(deviceProfileObj, eventJsonDetails);

                // ToDictionary throws ArgumentException if the token response also has an
                // EventJson key, and that exception is not caught here.
                finalRequest = platinumendpointResponse
                                        .Concat(eventJsonDetails)
                                        .ToDictionary(e => e.Key, e => e.Value);
                // Logs the resolved event entry, not the merged request.
                log.Debug(platinumHelperLogModule, "{0}", JsonConvert.SerializeObject(eventJsonDetails));
            }
            return finalRequest;
        }


        /// <summary>
        /// The parameter hides the deviceProfile field, so only the profile passed in is checked; a
        /// null profile throws NullReferenceException. One of ApplicationVersion or
        /// DeviceApplicationId is enough, while each of the eleven other listed fields has to be
        /// non-empty.
        /// </summary>
        public bool IsDeviceHeaderReady(DeviceProfile deviceProfile)
        {
            if (
                 string.IsNullOrEmpty(deviceProfile.SerialNumber) ||
                 string.IsNullOrEmpty(deviceProfile.ServiceTag)  ||
                 (string.IsNullOrEmpty(deviceProfile.ApplicationVersion) && string.IsNullOrEmpty(deviceProfile.DeviceApplicationId)) ||
                 string.IsNullOrEmpty(deviceProfile.GeoId)      ||
                 string.IsNullOrEmpty(deviceProfile.Manufacturer) ||
                 string.IsNullOrEmpty(deviceProfile.Model)      ||
                 string.IsNullOrEmpty(deviceProfile.OSSKU)      ||
                 string.IsNullOrEmpty(deviceProfile.OobeDate)   ||
                 string.IsNullOrEmpty(deviceProfile.OsLanguage) ||
                 string.IsNullOrEmpty(deviceProfile.OsVersion)  ||
                 string.IsNullOrEmpty(deviceProfile.LOB)        ||
                 string.IsNullOrEmpty(deviceProfile.FusionLocale)
               )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every value is parsed as DeviceProfile JSON, so a value that is not JSON throws. Empty
        /// fields are filled from the current device.
        /// </summary>
        private Dictionary<string, string> ResolveHeaderNulls(DeviceProfile deviceProfileObj, Dictionary<string, string> requestHeaderJsonDetails)
        {
            // Each value is merged in turn and then becomes the fallback for the next, so only the
            // last value's header survives. Example: with values X then Y and Y lacking Model, Y
            // takes X's Model, which itself came from the device if X lacked one. With no values,
            // the device profile is serialized unchanged.
            foreach (string jsonString in requestHeaderJsonDetails.Values)
            {
                DeviceProfile currentEventDeviceHeader = JsonConvert.DeserializeObject<DeviceProfile>(jsonString);
                // Only the thirteen header fields below are filled; event fields such as EventTag
                // and EventValue keep whatever the parsed value carried.
                if (string.IsNullOrEmpty(currentEventDeviceHeader.SerialNumber))
                {
                    currentEventDeviceHeader.SerialNumber = deviceProfileObj.SerialNumber;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.ServiceTag))
                {
                    currentEventDeviceHeader.ServiceTag = deviceProfileObj.ServiceTag;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.Manufacturer))
                {
                    currentEventDeviceHeader.Manufacturer = deviceProfileObj.Manufacturer;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.Model))
                {
                    currentEventDeviceHeader.Model = deviceProfileObj.Model;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.GeoId))
                {
                    currentEventDeviceHeader.GeoId = deviceProfileObj.GeoId;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.LOB))
                {
                    currentEventDeviceHeader.LOB = deviceProfileObj.LOB;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.FusionLocale))
                {
                    currentEventDeviceHeader.FusionLocale = deviceProfileObj.FusionLocale;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.OobeDate))
                {
                    currentEventDeviceHeader.OobeDate = deviceProfileObj.OobeDate;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.DeviceApplicationId))
                {
                    currentEventDeviceHeader.DeviceApplicationId = deviceProfileObj.DeviceApplicationId;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.ApplicationVersion))
                {
                    currentEventDeviceHeader.ApplicationVersion = deviceProfileObj.ApplicationVersion;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.OsVersion))
                {
                    currentEventDeviceHeader.OsVersion = deviceProfileObj.OsVersion;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.OSSKU))
                {
                    currentEventDeviceHeader.OSSKU = deviceProfileObj.OSSKU;
                }
                if (string.IsNullOrEmpty(currentEventDeviceHeader.OsLanguage))
                {
                    currentEventDeviceHeader.OsLanguage = deviceProfileObj.OsLanguage;
                }

                // Makes the merged header the fallback for the next value.
                deviceProfileObj = currentEventDeviceHeader;
            }

            Dictionary<string, string> requestDetails = new Dictionary<string, string>();
            try
            {

                // Serialized with the same settings as the builders, so the output has the same
                // single-entry EventJson shape they produce.
                var devHeaderJson = JsonConvert.SerializeObject(deviceProfileObj, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                requestDetails.Add("EventJson", devHeaderJson);




            }
            catch (Exception)
            {
                // Rethrown; AddEventJsontoRequest does not catch it either, so it reaches that
                // method's caller.
                requestDetails = null;
                throw;
            }
            return requestDetails;

        }



        #endregion Direct API Related Methods
    }
}
