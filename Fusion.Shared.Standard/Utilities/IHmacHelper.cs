/*
 * Contract for HMAC signing of key-value pairs with a secret key, random strings and hashing.
 */
using System.Collections.Generic;

namespace Fusion.Shared.Standard.Utilities
{
    public interface IHmacHelper
    {
        string GenerateHmac(string secretKey, Dictionary<string, string> keyValuePair);

        string MakeRandomString();

        string ComputeHash(string secretKey, string hash);
    }
}
