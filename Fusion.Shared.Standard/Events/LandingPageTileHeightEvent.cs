namespace Fusion.Shared.Standard.Events
{
    /// <summary>
    /// Prism Event for Landing Page Tile Layout Changed Event
    /// Notify via Event Aggregate that the Height of the Layout
    /// has Changed so that the Height can be set in the ViewModel properties
    /// when the Layout can be measured.
    /// </summary>
    public class LandingPageTileHeightEvent
    {
        /// <summary>
        /// For Notifying ViewModel the Height of the Tile Layout
        /// so that Height can be set as ViewModel property.
        /// </summary>
        public double Height { get; set; }
    }
}
