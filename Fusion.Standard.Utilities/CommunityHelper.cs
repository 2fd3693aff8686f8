/*
 * Turns a DOM-loaded notification into the parameterless CommunityDOMLoaded event.
 */
namespace Fusion.Standard.Utilities
{
    using System;

    public class CommunityHelper : ICommunityHelper
    {
        public event Action CommunityDOMLoaded;

        public void DomContentLoaded()
        {
            // No-op without subscribers.
            CommunityDOMLoaded?.Invoke();
        }
    }
}
