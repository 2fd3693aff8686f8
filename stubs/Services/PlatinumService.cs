// Stand-in for the Platinum telemetry service: issues tokens to clients that sign with the shared key and
// secret, and keeps each event posted with a token it issued.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace Fusion.Stubs.Services
{
    public sealed class PlatinumService : LoopbackService
    {
        private const string DirectPath = "api/v2/direct/";
        private static readonly string[] Actions = { "LogEvent", "LogMetricEvent", "LogComplexEvent", "LogOneTimePing", "LogHeartBeat" };

        private readonly string key;
        private readonly string secret;
        private readonly ConcurrentDictionary<string, bool> tokens = new ConcurrentDictionary<string, bool>();
        private readonly ConcurrentQueue<PlatinumEvent> events = new ConcurrentQueue<PlatinumEvent>();

        public PlatinumService(string key, string secret)
        {
            this.key = key;
            this.secret = secret;
        }

        /// <summary>
        /// The base URL a client takes as PlaUri.
        /// </summary>
        public string PlaUri => this.BaseUrl;

        /// <summary>
        /// The accepted events, in the order they arrived.
        /// </summary>
        public IReadOnlyList<PlatinumEvent> Events => this.events.ToArray();

        protected override (int Status, string Body) Answer(HttpListenerRequest request, string body)
        {
            var path = request.Url.AbsolutePath.TrimStart('/');
            if (request.HttpMethod != "POST" || !path.StartsWith(DirectPath, StringComparison.Ordinal))
            {
                return (404, "{}");
            }

            var fields = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(body);
            if (!this.IsSigned(request, fields))
            {
                return (401, "{}");
            }

            var action = path.Substring(DirectPath.Length);
            if (action == "GetToken")
            {
                var token = Guid.NewGuid().ToString("N");
                this.tokens[token] = true;
                return (200, JsonSerializer.Serialize(new Dictionary<string, string> { { "Token", token }, { "ApiUrl", this.BaseUrl + DirectPath } }));
            }

            if (!Actions.Contains(action))
            {
                return (404, "{}");
            }

            if (!this.tokens.ContainsKey(Text(fields, "Token")))
            {
                return (401, "{}");
            }

            var eventJson = Text(fields, "EventJson");
            using (JsonDocument.Parse(eventJson))
            {
            }

            this.events.Enqueue(new PlatinumEvent(action, eventJson));
            return (200, "{}");
        }

        private static string Text(Dictionary<string, JsonElement> fields, string name)
        {
            return fields.TryGetValue(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : string.Empty;
        }

        private bool IsSigned(HttpListenerRequest request, Dictionary<string, JsonElement> fields)
        {
            var signed = $"Entropy={Text(fields, "Entropy")}|SerialNumber={Text(fields, "SerialNumber")}";
            using (var hmac = new HMACSHA512(Encoding.UTF8.GetBytes(this.secret)))
            {
                var expected = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(signed)));
                return request.Headers["PlatinumAuthorizationKey"] == this.key && request.Headers["PlatinumHmac"] == expected;
            }
        }
    }

    /// <summary>
    /// One accepted event: the action it was posted to and its EventJson.
    /// </summary>
    public sealed class PlatinumEvent
    {
        public PlatinumEvent(string action, string eventJson)
        {
            this.Action = action;
            this.EventJson = eventJson;
        }

        public string Action { get; }

        public string EventJson { get; }
    }
}
