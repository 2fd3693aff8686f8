/*
 * Contract for a provider that returns a PlaConfig settings object.
 */
namespace Fusion.Shared.Standard.Contracts
{
    public interface IPlatinumConfig
    {
        PlaConfig GetPlatinumConfig();
    }
}
