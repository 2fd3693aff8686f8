using System;
using System.Threading.Tasks;

namespace Fusion.Standard.Utilities.Repository
{
    /// <summary>
    /// Defines the <see cref="BaseWeChatData" />
    /// </summary>
    public abstract class BaseWeChatData
    {
        /// <summary>
        /// Check if weChat service is registered or not for a device.
        /// </summary>
        /// <param name="serviceTag">device is identified based on serviceTag</param>
        /// <param name="lob">lob information</param>
        /// <returns>isRegistered</returns>
        public abstract Task<bool> CheckWechatRegisterStatusAsync(string serviceTag, string lob);

        /// <summary>
        /// Gets the current Unix time in seconds.
        /// </summary>
        /// <returns>The timestamp</returns>
        protected string GetTimestamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        }

        /// <summary>
        /// Gets a new random nonce.
        /// </summary>
        /// <returns>The nonce</returns>
        protected string GetNonce()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
