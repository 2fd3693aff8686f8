namespace Fusion.Shared.Standard.Events
{
    /// <summary>
    /// Identifies which animation to handle
    /// </summary>
    public enum AnimationCompletedEvent
    {
        /// <summary>
        /// The value tells the handler which presence detection animation has just finished.
        /// </summary>
        PresenceDetectionStoryboard,
        PresenceDetectionShowPopup,
        PresenceDetectionHidePopup
    }
}
