/*
 * Message carrying a single boolean for the presence detection setting.
 */
namespace Fusion.Shared.Standard.Events
{
    public class EnablePresenceDetectionEvent
    {
        public bool EnablePresenceDetection { get; set; }
    }
}
