/*
 * Message carrying a single Show flag for the search button.
 */
namespace Fusion.Shared.Standard.Events
{
    public class SearchButtonVisibilityEvent
    {
        public bool Show { get; set; }
    }
}
