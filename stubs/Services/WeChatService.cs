// Stand-in for the WeChat registration service: checks the request's signature against the shared key
// and answers whether the posted service tag is registered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Web;

namespace Fusion.Stubs.Services
{
    public sealed class WeChatService : LoopbackService
    {
        private readonly string key;
        private readonly HashSet<string> registered;

        public WeChatService(string key, params string[] registeredServiceTags)
        {
            this.key = key;
            this.registered = new HashSet<string>(registeredServiceTags);
        }

        protected override (int Status, string Body) Answer(HttpListenerRequest request, string body)
        {
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath != "/ks.php")
            {
                return (404, "{}");
            }

            var query = request.QueryString;
            var parts = new[] { this.key, query["timestamp"], query["nonce"] }.OrderBy(part => part, StringComparer.Ordinal);
            var expected = Convert.ToHexString(SHA1.HashData(Encoding.ASCII.GetBytes(string.Concat(parts)))).ToLowerInvariant();
            if (query["signature"] != expected)
            {
                return (200, "{\"errcode\":40001,\"errmsg\":\"invalid signature\"}");
            }

            var isRegistered = this.registered.Contains(HttpUtility.ParseQueryString(body)["sncode"] ?? string.Empty);
            return (200, JsonSerializer.Serialize(new { errcode = 0, errmsg = "ok", data = new { is_fans = false, is_register = isRegistered } }));
        }
    }
}
