using System.Collections.Generic;
using System.Linq;
using System.Text;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage.Streams;

namespace Fusion.Shared.Standard.Utilities
{
    /// <summary>
    /// This class is to compute HmacSha 512
    /// </summary>
    public class HmacHelper : IHmacHelper
    {
        /// <summary>
        /// Gets the HMAC hash value  
        /// </summary>
        /// <param name="secretKey">Key for Hmac encoding</param>
        /// <param name="keyValuePair">Dictionary key value pair</param>
        /// <returns>Returns the Hmac encoded value</returns>
        public string GenerateHmac(string secretKey, Dictionary<string, string> keyValuePair)
        {
            // Builds the text to sign from the parameters. The receiver must rebuild exactly the
            // same text, so the format, order and separators here are part of the signature
            // contract. A null dictionary throws here, and an empty one signs an empty string.
            StringBuilder builder = new StringBuilder();
            // Keys are sorted so the signature does not depend on dictionary order. OrderBy uses
            // the default string comparer, which is culture-sensitive, so both sides must sort the
            // same way.
            foreach (string item in keyValuePair.Keys.OrderBy(k => k))
            {
                // Each pair becomes "key=value|". For example, { b: "2", a: "1" } gives
                // "a=1|b=2|". Keys and values are not escaped, so a '|' or '=' inside a value
                // becomes part of the signed text.
                builder.AppendFormat(Constants.HMAC_HELPER_STRING_APPEND_TEXT, item, keyValuePair[item]);
            }
            // Drops the trailing separator, so "a=1|b=2|" becomes "a=1|b=2". TrimEnd removes every
            // trailing '|', including any at the end of the last value.
            string message = builder.ToString().TrimEnd('|');
            return ComputeHash(secretKey, message);
        }

        /// <summary>
        /// Gets the encoded randomized string
        /// </summary>
        /// <returns>Returns the hex encoded random string</returns>
        public string MakeRandomString()
        {
            // Takes 32 random bytes from the platform's cryptographic generator. Hex encoding
            // gives a 64-character string.
            IBuffer random = CryptographicBuffer.GenerateRandom(32);
            return CryptographicBuffer.EncodeToHexString(random);
        }

        /// <summary>
        /// Gets the computed Hmac using SHA512 encode
        /// </summary>
        /// <param name="secretKey">Secret key for Hmac encoding</param>
        /// <param name="hash">Hash string</param>
        /// <returns>Returns the Hmac encoded string</returns>
        public string ComputeHash(string secretKey, string hash)
        {
            // The key and the data are both read as UTF-8, so non-ASCII text signs the same way
            // only if the other side also uses UTF-8. A null secretKey or hash throws here.
            byte[] secret = Encoding.UTF8.GetBytes(secretKey);
            byte[] data = Encoding.UTF8.GetBytes(hash);
            IBuffer bufferData = CryptographicBuffer.CreateFromByteArray(data);
            IBuffer key = CryptographicBuffer.CreateFromByteArray(secret);
            // HMAC-SHA512 always produces 64 bytes, whatever the length of the input.
            MacAlgorithmProvider macAlgorithm = MacAlgorithmProvider.OpenAlgorithm(MacAlgorithmNames.HmacSha512);
            CryptographicKey cryptoKey = macAlgorithm.CreateKey(key);
            IBuffer signedData = CryptographicEngine.Sign(cryptoKey, bufferData);
            // The result is Base64, not hex. 64 bytes encode to 88 characters, ending in "==".
            return CryptographicBuffer.EncodeToBase64String(signedData);
        }
    }
}
