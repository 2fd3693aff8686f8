/*
 * Asks a remote WeChat service whether a device, identified by its service tag, is registered. The
 * method builds a signed query string from a base-class timestamp and nonce plus a key read from
 * the config helper. It then posts the service tag as a form field under a three-second limit and
 * reads a JSON result. Signing goes through WXBizMsgCrypt, with the configured key as the token.
 * Every failure path, whether a timeout, a non-success status or an unusable reply, is logged and
 * yields false.
 */
using Fusion.Shared.Standard.LogManager;
using Fusion.WebAllowedObjects.DTO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Fusion.Standard.Utilities.Repository
{
    /// <summary>
    /// Defines the <see cref="WeChatDataRepository" />
    /// </summary>
    public class WeChatDataRepository : BaseWeChatData
    {
        #region Fields

        private readonly ISerilogManager serilogManager;
        private readonly IFusionConfigHelper fusionConfigHelper;
        private static readonly string className = typeof(WeChatDataRepository).Name;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WeChatDataRepository"/> class.
        /// </summary>
        public WeChatDataRepository(IFusionConfigHelper fusionConfigHelper, ISerilogManager serilogManager)
        {
            this.serilogManager = serilogManager;
            this.fusionConfigHelper = fusionConfigHelper;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Check if weChat service is registered or not for a device with a timeout of 3 seconds.
        /// </summary>
        /// <param name="serviceTag">device is identified based on serviceTag</param>
        /// <param name="lob">lob information</param>
        /// <returns>isRegistered</returns>
        public override async Task<bool> CheckWechatRegisterStatusAsync(string serviceTag, string lob)
        {
            bool isRegistered = false;
            // The base address comes from the "WeChatUri" config entry. The new Uri below throws
            // on a null or relative value, and that happens before the try block, so it reaches
            // the caller instead of being logged.
            string baseUri = fusionConfigHelper.GetValueFromFusionConfig("WeChatUri");

            string timestamp = GetTimestamp();
            string nonce = GetNonce();
            // The timestamp and nonce hashed here are the same values placed in the query below,
            // so they must stay paired whenever either step changes.
            string signature = GenerateSignature(timestamp, nonce);

            // The path is resolved against BaseAddress by standard relative-URI rules. A base path
            // without a trailing slash therefore has its last segment replaced by ks.php.
            string requestUri = string.Format("ks.php?lob={0}&timestamp={1}&nonce={2}&signature={3}",
                lob, timestamp, nonce, signature);

            HttpClient httpClient = new HttpClient
            {
                BaseAddress = new Uri(baseUri)
            };

            // The service tag travels in the form-encoded body under "sncode", not in the query
            // string.
            var content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("sncode", serviceTag)
            });
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            // The post is cancelled after 3000 ms. The catch below checks this token to tell that
            // timeout apart from any other cancellation.
            cancellationTokenSource.CancelAfter(3000);
            try
            {
                var response = await httpClient.PostAsync(requestUri, content, cancellationTokenSource.Token);

                // A null response or a non-success status skips parsing without any log entry, and
                // the result stays false.
                if (response?.IsSuccessStatusCode == true)
                {
                    var resultString = await response.Content?.ReadAsStringAsync();

                    var weChatApiResult = JsonConvert.DeserializeObject<WeChatApiResult>(resultString);

                    // Success needs Errcode 0 and a non-null Data. If deserialization gives null,
                    // the lifted comparison is false and control falls to the error log.
                    if (weChatApiResult?.Errcode == 0 && weChatApiResult?.Data != null)
                    {
                        isRegistered = weChatApiResult.Data.IsRegister;
                        this.serilogManager.Debug(className, $"isRegistered= {isRegistered}");
                    }
                    else
                    {
                        this.serilogManager.Error(className, "Error in getting WeChat registration status");
                    }
                }
            }
            catch (TaskCanceledException exception)
            {
                if (cancellationTokenSource.Token.IsCancellationRequested)
                {
                    this.serilogManager.Error(className, "WeChat registration status api timed out");
                }
                else
                {
                    this.serilogManager.Error(className, "WeChat registration status api call cancelled.");
                }
                this.serilogManager.Debug(className, "Error Message: " + exception.Message);
                this.serilogManager.Debug(className, exception.StackTrace ?? "");
            }
            catch (Exception exception)
            {
                // This covers network failures, JSON parse errors and anything else thrown inside
                // the try. The result stays false.
                this.serilogManager.Error(className, "Error in WeChat registration status api call.");
                this.serilogManager.Debug(className, "Error Message: " + exception.Message);
                this.serilogManager.Debug(className, exception.StackTrace ?? "");
            }
            finally
            {
                // The client and token source are created per call and released here, whether the
                // call succeeded, timed out or threw.
                httpClient.Dispose();
                cancellationTokenSource.Dispose();
            }
            return isRegistered;
        }

        /// <summary>
        /// To get the signature
        /// </summary>
        /// <param name="timestamp">The timestamp</param>
        /// <param name="nonce">The nonce</param>
        /// <returns>The signature</returns>
        private string GenerateSignature(string timestamp, string nonce)
        {
            // The configured "WeChatKey" value is the token combined with the timestamp and nonce
            // before hashing.
            return WXBizMsgCrypt.GenarateSinature(fusionConfigHelper.GetValueFromFusionConfig("WeChatKey") , timestamp, nonce);
        }
        #endregion
    }
}
