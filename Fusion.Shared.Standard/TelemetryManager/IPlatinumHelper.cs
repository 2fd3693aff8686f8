using System.Collections.Generic;
using System.Threading.Tasks;
using Fusion.Shared.Standard.Contracts;

namespace Fusion.Shared.Standard.TelemetryManager
{
    /// <summary>
    /// Interface of Platinum Helper
    /// </summary>
    public interface IPlatinumHelper
    {
        /// <summary>
        /// Computes HMAC signature
        /// </summary>
        /// <param name="entropy">entropy code</param>
        /// <param name="serialNumber">device service tag</param>
        /// <returns>hmac signature</returns>
        string GetHmac(string entropy, string serialNumber);

        /// <summary>
        /// Get Platinum Endpoint Details
        /// </summary>
        /// <param name="entropy">entropycode</param>
        /// <param name="serialNumber">device service tag</param>
        /// <param name="geoId">geoid</param>
        /// <returns>Platinum Request Details</returns>
        Dictionary<string, string> EndpointDetails(string entropy, string serialNumber, string geoId);

        /// <summary>
        /// Computes endpoint token using platinum endpoint details
        /// </summary>
        /// <param name="serialNumber">device service tag</param>
        /// <param name="geoId">geoid</param>
        /// <param name="hmac">computed signature</param>
        /// <param name="endPointRequest">platinum endpoint details</param>
        /// <returns>Dictionary of Endpoint Details</returns>
        Dictionary<string, string> GenerateToken(string entropy, string serialNumber, string geoId, string hmac, Dictionary<string, string> endPointRequest);

        /// <summary>
        /// Constructs Request Details for Metric Event
        /// </summary>
        /// <param name="endPoint"></param>
        /// <param name="eventMessage"></param>
        /// <param name="eventValue"></param>
        /// <returns>A Dictionary of Request Details</returns>
        Dictionary<string, string> ConstructMetricRequestDetails(Dictionary<string, string> endPoint, string eventMessage, string eventValue);

        /// <summary>
        /// Constructs Request Details for Complex Event
        /// </summary>
        /// <param name="endPoint"></param>
        /// <param name="eventMessage"></param>
        /// <param name="eventValue"></param>
        /// <returns>A Dictionary of Request Details</returns>
        Dictionary<string, string> ConstructComplexRequestDetails(Dictionary<string, string> endPoint, string eventMessage, Dictionary<string, string> eventValue);


        /// <summary>
        /// Posts To platinum API.
        /// </summary>
        /// <param name="serialNumber">Device Service tag</param>
        /// <param name="directApiUrl">Platinum direct API endpoint Url</param>
        /// <param name="requestDetails">request details</param>
        /// <param name="requestAction">RequestAction</param>
        /// <returns>return status true if Sucessful else false</returns>
        Task<bool> SendEventToPlatinum(string serialNumber, string directApiUrl, Dictionary<string, string> requestDetails, string requestAction);

        /// <summary>
        /// One-time ping packets request details
        /// </summary>
        /// <param name="endPoint"></param>
        /// <param name="eventTag"></param>
        /// <returns></returns>
        Dictionary<string, string> OneTimePingEventRequestDetails(Dictionary<string, string> endPoint, string eventTag);

        /// <summary>
        /// Constructs Request Details for Event Message
        /// </summary>
        /// <param name="endPoint"></param>
        /// <param name="eventMessage"></param>
        /// <returns>A Dictionary of Request Details</returns>
        Dictionary<string, string> ConstructRequestDetails(Dictionary<string, string> endPoint, string eventMessage);

        /// <summary>
        /// Constructs Request Details for Heart Beat Event
        /// </summary>
        /// <param name="endPoint"></param>
        /// <param name="eventTag"></param>
        /// <returns>A Dictionary of Request Details</returns>
        Dictionary<string, string> ConstructHeartBeatEventRequestDetails(Dictionary<string, string> endPoint, string eventTag);

        /// <summary>
        /// Add Json to request post body
        /// </summary>
        /// <param name="eventJsonDetails"></param>
        /// <param name="platinumendpointResponse"></param>
        /// <returns></returns>
        Dictionary<string, string> AddEventJsontoRequest(Dictionary<string, string> eventJsonDetails, Dictionary<string, string> platinumendpointResponse);

        /// <summary>
        /// Check whether device header is available.
        /// </summary>
        /// <param name="deviceProfile">The device profile server response</param>
        /// <returns>Returns whether device header is ready or not</returns>
        bool IsDeviceHeaderReady(DeviceProfile deviceProfile);

    }
}
