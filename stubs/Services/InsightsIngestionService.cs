// Stand-in for the Application Insights ingestion endpoint: takes the JSON lines a TelemetryClient's
// channel posts (gzip when the header says so) and keeps each item's name and properties.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;

namespace Fusion.Stubs.Services
{
    public sealed class InsightsIngestionService : LoopbackService
    {
        private readonly ConcurrentQueue<TelemetryItem> items = new ConcurrentQueue<TelemetryItem>();

        /// <summary>
        /// The address a TelemetryChannel posts to.
        /// </summary>
        public string EndpointAddress => this.BaseUrl + "v2/track";

        /// <summary>
        /// The received items, in the order they arrived.
        /// </summary>
        public IReadOnlyList<TelemetryItem> Items => this.items.ToArray();

        protected override (int Status, string Body) Answer(HttpListenerRequest request, string body)
        {
            if (request.HttpMethod != "POST")
            {
                return (404, "{}");
            }

            var lines = body.Split('\n').Where(line => line.Trim().Length > 0).ToList();
            foreach (var line in lines)
            {
                using (var envelope = JsonDocument.Parse(line))
                {
                    var data = envelope.RootElement.GetProperty("data");
                    var baseData = data.GetProperty("baseData");
                    var name = baseData.TryGetProperty("name", out var itemName) ? itemName.GetString()
                        : baseData.TryGetProperty("message", out var message) ? message.GetString()
                        : baseData.GetProperty("exceptions")[0].GetProperty("message").GetString();
                    var properties = new Dictionary<string, string>();
                    if (baseData.TryGetProperty("properties", out var values))
                    {
                        foreach (var property in values.EnumerateObject())
                        {
                            properties[property.Name] = property.Value.GetString();
                        }
                    }

                    this.items.Enqueue(new TelemetryItem(data.GetProperty("baseType").GetString(), name, properties));
                }
            }

            return (200, JsonSerializer.Serialize(new { itemsReceived = lines.Count, itemsAccepted = lines.Count, errors = new object[0] }));
        }
    }

    /// <summary>
    /// One received item: its kind (EventData, MessageData, ExceptionData), name and properties.
    /// </summary>
    public sealed class TelemetryItem
    {
        public TelemetryItem(string kind, string name, IReadOnlyDictionary<string, string> properties)
        {
            this.Kind = kind;
            this.Name = name;
            this.Properties = properties;
        }

        public string Kind { get; }

        public string Name { get; }

        public IReadOnlyDictionary<string, string> Properties { get; }
    }
}
