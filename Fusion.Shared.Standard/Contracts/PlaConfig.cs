/*
 * Mutable settings holding a key, secret, endpoint URI, Application Insights key and a disable
 * flag.
 */
namespace Fusion.Shared.Standard.Contracts
{
    public class PlaConfig
    {
        public string PlaKey { get; set; }

        public string PlaSecret { get; set; }

        public string PlaUri { get; set; }

        public string AppInsightKey { get; set; }

        public bool DisablePLA { get; set; }
    }
}
