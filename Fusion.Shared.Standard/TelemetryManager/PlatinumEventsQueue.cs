namespace Fusion.Shared.Standard.TelemetryManager
{
    using System.ComponentModel;

    /// <summary>
    /// Platinum Events Queue
    /// </summary>
    public class PlatinumEventsQueue
    {
        /// <summary>
        /// Network status
        /// </summary>
        private bool networkStatus;

        /// <summary>
        /// Property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set from the network utility once, when PlatinumClient is constructed. No setter here
        /// raises PropertyChanged.
        /// </summary>
        public bool NetworkStatus
        {
            get
            {
                return this.networkStatus;
            }

            set
            {
                this.networkStatus = value;
            }
        } 
    }
}
