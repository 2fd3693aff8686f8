/*
 * Plain holder of IDM key, vector, base URL, connection ID and hash key strings.
 */
namespace Fusion.Shared.Standard.Contracts
{
    public class IDMConfigContract
    {
        public string IDMEncryptKey { get; set; }

        public string IDMEncryptVector { get; set; }

        public string IDMBaseUrl { get; set; }

        public string IDMConnectionID { get; set; }

        public string IDMHashKey { get; set; }
    }
}
