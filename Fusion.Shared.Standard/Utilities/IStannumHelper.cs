/*
 * Builds telemetry request dictionaries from either an event message or an exception, combined
 * with caller-supplied properties and a DeviceProfile.
 */
using Fusion.Shared.Standard.Contracts;
using System;
using System.Collections.Generic;

namespace Fusion.Shared.Standard.Utilities
{
    public interface IStannumHelper
    {
        Dictionary<string, string> ConstructRequestDetails(string eventMessage, Dictionary<string, string> properties, DeviceProfile deviceProfile);
        Dictionary<string, string> ConstructRequestDetails(Exception exception, Dictionary<string, string> properties, DeviceProfile deviceProfile);
    }
}
