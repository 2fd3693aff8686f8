/*
 * FocusEvent carries a view, a tab-stop flag and a XAML FocusState; NonFocusEvent carries nothing.
 */
using Windows.UI.Xaml;

namespace Fusion.Shared.Standard.Events
{
    public class FocusEvent
    {
        public ViewType CurrentView { get; set; }
        public bool IsTabStop { get; set; }
        public FocusState FocusState { get; set; }
    }

    public class NonFocusEvent
    { }
}
