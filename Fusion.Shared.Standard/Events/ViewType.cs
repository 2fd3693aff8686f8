namespace Fusion.Shared.Standard.Events
{
    /// <summary>
    /// Represents View type like Shell or generic view
    /// </summary>
    public enum ViewType
    {
        /// <summary>
        /// The explicit numbers keep casts stable. Add new views with new values rather than
        /// reusing these.
        /// </summary>
        Shell = 0,

        About = 1,

        Generic = 2
    }
}
