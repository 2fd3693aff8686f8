using System;

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Defines the <see cref="ICommunityHelper" />
    /// </summary>
    public interface ICommunityHelper
    {
        /// <summary>
        /// This event is raised when the community page DOM has loaded.
        /// </summary>
        event Action CommunityDOMLoaded;

        void DomContentLoaded();
    }
}
