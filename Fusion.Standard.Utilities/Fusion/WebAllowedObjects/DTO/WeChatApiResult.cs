/*
 * Data shapes for a WeChat API reply, mapped from its snake_case JSON keys by Newtonsoft
 * attributes.
 */
using Newtonsoft.Json;

namespace Fusion.WebAllowedObjects.DTO
{
    public class WeChatApiResult
    {
        [JsonProperty(PropertyName = "errcode")]
        public int Errcode { get; set; }

        [JsonProperty(PropertyName = "errmsg")]
        public string Errmsg { get; set; }

        [JsonProperty(PropertyName = "data")]
        public WeChatApiResultData Data { get; set; }
    }

    public class WeChatApiResultData
    {
        [JsonProperty(PropertyName = "is_fans")]
        public bool IsFans { get; set; }

        [JsonProperty(PropertyName = "is_register")]
        public bool IsRegister { get; set; }

        /// <summary>
        /// Lacks a JsonProperty attribute, so Newtonsoft binds it by name, ignoring case.
        /// </summary>
        public string Content { get; set; }
    }
}
