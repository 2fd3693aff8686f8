/*
 * Message carrying back-button visibility, a button name and a XAML FocusState.
 */
using Windows.UI.Xaml;

namespace Fusion.Shared.Standard.Events
{
    public class BackButtonVisibilityEvent
    {
        public bool IsBackButtonVisible { get; set; }
        public string ButtonName { get; set; }
        public FocusState ShellFocusState { get; set; }
    }
}
