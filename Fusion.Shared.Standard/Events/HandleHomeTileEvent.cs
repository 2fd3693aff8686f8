/*
 * Two empty marker types, told apart only by their type names.
 */
namespace Fusion.Shared.Standard.Events
{
    public class NoHitHomeTileEvent
    {}
    public class HitHomeTileEvent
    {}
}
