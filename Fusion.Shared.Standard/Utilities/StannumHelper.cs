/*
 * Builds a flat string dictionary of telemetry details from a device profile, for either a plain
 * event message or an exception. Both overloads first stamp the profile's event details with the
 * current UTC time and a tag, which changes the caller's profile object. They then fill the fixed
 * keys and merge in any caller-supplied properties.
 */
using Fusion.Shared.Standard.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fusion.Shared.Standard.Utilities
{
    /// <summary>
    /// Stannum Class.
    /// </summary>
    public class StannumHelper : IStannumHelper
    {
        /// <summary>
        /// Construct Request Details Method.
        /// </summary>
        /// <param name="eventMessage">Event Message</param>
        /// <param name="properties">Telemetry properties</param>
        /// <param name="deviceProfile">Device Profile</param>
        /// <returns>Dictionary contains Details</returns>
        public Dictionary<string, string> ConstructRequestDetails(string eventMessage, Dictionary<string, string> properties , DeviceProfile deviceProfile)
        {
            // A missing event profile is created so that the timestamp and tag below can always be
            // written. deviceProfile and its OSProfileDetails must be non-null, or a
            // NullReferenceException is thrown.
            deviceProfile.EventProfileDetails = deviceProfile.EventProfileDetails ?? new EventProfile();
            deviceProfile.EventProfileDetails.EventCreatedUtc = DateTime.UtcNow;
            deviceProfile.EventProfileDetails.EventTag = eventMessage;
            var allRequestedDetails = new Dictionary<string, string>
            {
                {"AppVersion", deviceProfile.ApplicationVersion},
                {"OSVer", deviceProfile.OSProfileDetails.OsVersion },
                {"Fusion Locale", deviceProfile.FusionLocale },
                {"ServiceTag", deviceProfile.ServiceTag },
                {"LOB", deviceProfile.LOB },
                {"PN", deviceProfile.Model },
                {"Message", eventMessage },
            };
            // Null or empty properties skip the merge, and only the fixed keys are returned.
            if (properties!=null && properties.Count > 0)
            {
                // Union drops only pairs that match in both key and value. A property such as
                // "LOB" whose value equals the profile's LOB collapses into one entry. The same
                // key with a different value leaves two pairs, and ToDictionary then throws
                // ArgumentException.
                allRequestedDetails = allRequestedDetails.Union(properties).ToDictionary(d => d.Key, d => d.Value);
            }
            return allRequestedDetails;
        }

        /// <summary>
        /// Construct Request Details Method.
        /// </summary>
        /// <param name="exception">Exception details</param>
        /// <param name="properties">Telemetry properties</param>
        /// <param name="deviceProfile">Device Profile</param>
        /// <returns>Dictionary contains Details</returns>
        public Dictionary<string, string> ConstructRequestDetails(Exception exception, Dictionary<string, string> properties, DeviceProfile deviceProfile)
        {
            deviceProfile.EventProfileDetails = deviceProfile.EventProfileDetails ?? new EventProfile();
            deviceProfile.EventProfileDetails.EventCreatedUtc = DateTime.UtcNow;
            // The exception must be non-null. Its message becomes the event tag, as the message
            // string does in the other overload.
            deviceProfile.EventProfileDetails.EventTag = exception.Message;
            // "Inner Exception" holds null when there is no inner exception. The dictionary
            // accepts null values, so that key is still present.
            var allRequestedDetails = new Dictionary<string, string>
            {
                {"AppVersion", deviceProfile.ApplicationVersion},
                {"OSVer", deviceProfile.OSProfileDetails.OsVersion },
                {"Fusion Locale", deviceProfile.FusionLocale },
                {"ServiceTag", deviceProfile.ServiceTag },
                {"LOB", deviceProfile.LOB },
                {"PN", deviceProfile.Model },
                {"Message", exception.Message },
                {"Inner Exception", exception.InnerException?.Message},
                {"Stack Trace", exception.StackTrace },
            };
            if (properties != null && properties.Count > 0)
            {
                allRequestedDetails = allRequestedDetails.Union(properties).ToDictionary(d => d.Key, d => d.Value);
            }
            return allRequestedDetails;
        }
    }
}
