/*
 * Builds a SHA-1 signature from a token, a timestamp and a nonce. The three strings are sorted
 * with DictionarySort, joined with no separator, ASCII-encoded and hashed, and the hash is
 * returned as lowercase hex.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Defines the <see cref="WXBizMsgCrypt" />
    /// </summary>
    public sealed class WXBizMsgCrypt
    {
        #region Methods
        /// <summary>
        /// To get the Signature
        /// </summary>
        /// <param name="token">The token</param>
        /// <param name="timeStamp">The timeStamp</param>
        /// <param name="nonce">The nonce</param>
        /// <returns>The signature</returns>
        public static string GenarateSinature(string token, string timeStamp, string nonce)
        {
            ArrayList sorter = new ArrayList
            {
                token,
                timeStamp,
                nonce
            };

            sorter.Sort(new DictionarySort());

            string str = string.Empty;

            for (int i = 0; i < sorter.Count; i++)
            {
                str += sorter[i];
            }

            string signature = string.Empty;
            SHA1 sha = new SHA1CryptoServiceProvider();

            try
            {
                // ASCII encoding turns each non-ASCII character into a question mark before
                // hashing.
                byte[] bytesIn = new ASCIIEncoding().GetBytes(str);

                // BitConverter gives dash-separated uppercase pairs such as AB-0F. Removing the
                // dashes and lowering the case gives ab0f, so the 20-byte hash becomes 40
                // characters.
                signature = BitConverter.ToString(sha.ComputeHash(bytesIn)).Replace("-", "");

                signature = signature.ToLower();
            }
            finally
            {
                if (sha != null)
                {
                    sha.Clear();
                }
            }

            return signature;
        }

        #endregion
    }
}
