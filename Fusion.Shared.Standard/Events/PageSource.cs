/*
 * Tells the home page view apart from any other navigation source.
 */
namespace Fusion.Shared.Standard.Events
{
    public enum PageSource
    {
        HomePageView = 0,
        Other = 1
    }
}
