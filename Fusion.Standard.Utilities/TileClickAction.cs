namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Defines the <see cref="TileClickAction" />
    /// </summary>
    public class TileClickAction
    {
        #region Properties

        /// <summary>
        /// Gets or sets the value for LaunchURL
        /// </summary>
        public string LaunchURL
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value for StoreURL
        /// </summary>
        public string StoreURL
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value for WebURL
        /// </summary>
        public string WebURL
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets for Property
        /// </summary>
        public string Property
        {
            get;
            set;
        }
        #endregion
    }
}
