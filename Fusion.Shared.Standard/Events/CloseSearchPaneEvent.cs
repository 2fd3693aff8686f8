/*
 * Message carrying a single PageSource value and nothing else.
 */
namespace Fusion.Shared.Standard.Events
{
	public class CloseSearchPaneEvent
    {
        public PageSource PageSource { get; set; }
	}
}
