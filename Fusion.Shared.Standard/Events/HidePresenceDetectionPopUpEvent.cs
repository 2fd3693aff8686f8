/*
 * Empty marker type carrying no data; its type is the signal.
 */
namespace Fusion.Shared.Standard.Events
{
    public class HidePresenceDetectionPopUpEvent
    {}
}
