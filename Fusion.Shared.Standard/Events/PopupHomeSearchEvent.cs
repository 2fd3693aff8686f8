namespace Fusion.Shared.Standard.Events
{
    /// <summary>
    /// This event is to signal popup (activity) not to do any functions when user was already 
    /// clicked on search button on home screen.
    /// </summary>
    public class PopupHomeSearchEvent
    {
        
         /// <summary>
         /// Carries no data; its type alone is the signal.
         /// </summary>
         public PopupHomeSearchEvent()
        {
        }
    }
}
