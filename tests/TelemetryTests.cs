/*
 * Drives PlatinumClient and StannumClient against local services: PlatinumService receives
 * Platinum events and InsightsIngestionService receives Application Insights items. The
 * constructor starts the service, writes a device profile into storage, forces the static network
 * flag on and removes the buffer file, and Dispose stops the service and turns the flag back on,
 * so each test starts online with an empty buffer. Platinum tests check actions and payloads,
 * failures that keep or drop events and the buffer file round trip, including concurrent
 * buffering; Stannum tests check the device properties on every item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Fusion.Example;
using Fusion.Shared.Standard.Contracts;
using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.TelemetryManager;
using Fusion.Shared.Standard.Utilities;
using Fusion.Stubs.Services;
using Microsoft.ApplicationInsights.Extensibility;
using Newtonsoft.Json.Linq;
using Windows.Storage;
using Xunit;

namespace Fusion.Tests
{
    public class TelemetryTests : IDisposable
    {
        private readonly SerilogManager log = new SerilogManager("telemetry.log");
        private readonly WindowsStorageUtility storage = new WindowsStorageUtility();
        private readonly PlatinumService platinum = new PlatinumService("pla-key", "pla-secret");
        private readonly string bufferFile = Path.Combine(ApplicationData.Current.LocalFolder.Path, "Data", "pladata.dat");
        private readonly NetworkUtility network;
        /// <summary>
        /// Not readonly: tests replace it with a fresh helper after editing storage, and Platinum()
        /// builds clients from whatever it holds at that moment.
        /// </summary>
        private LocalSettingsHelper settings;

        public TelemetryTests()
        {
            this.platinum.Start();
            // Seeds the profile the assertions expect, such as service tag ST123, Maker, M-1 and a
            // GeoID.
            SettingsDeviceProfile.WriteDevice(this.storage);
            this.settings = new LocalSettingsHelper(this.log, this.storage);
            this.network = new NetworkUtility(this.log) { IsNetworkAvailable = true };
            Directory.CreateDirectory(Path.GetDirectoryName(this.bufferFile));
            File.Delete(this.bufferFile);
        }

        public void Dispose()
        {
            this.platinum.Dispose();
            // The availability flag is static, so leaving it false would make later tests offline.
            this.network.IsNetworkAvailable = true;
        }

        [Fact]
        public async Task EachPlatinumEventArrivesWithItsActionAndDeviceProfile()
        {
            var client = this.Platinum();

            Assert.True(await client.LogEventAsync("hello"));
            Assert.True(await client.LogMetricEventAsync("metric", "5"));
            Assert.True(await client.LogComplexEventAsync("complex", new Dictionary<string, string> { { "Tile", "Cinema" } }));
            Assert.True(await client.LogHeartBeatEventAsync());
            Assert.True(await client.LogOneTimePingEventAsync());
            // Not awaited, so the test polls until all six events have arrived.
            client.LogEvent("fire-and-forget");

            Assert.True(TestEnvironment.Eventually(() => this.platinum.Events.Count == 6));
            Assert.Equal(new[] { "LogEvent", "LogMetricEvent", "LogComplexEvent", "LogHeartBeat", "LogOneTimePing", "LogEvent" }, this.platinum.Events.Select(e => e.Action));
            var events = this.platinum.Events.Select(e => JObject.Parse(e.EventJson)).ToList();
            // ET holds the event name, with HB and OTP for heartbeat and one-time ping; metric
            // values and complex dictionaries go in EV.
            Assert.Equal(new[] { "hello", "metric", "complex", "HB", "OTP", "fire-and-forget" }, events.Select(e => (string)e["ET"]));
            Assert.Equal("5", (string)events[1]["EV"]);
            Assert.Equal("Cinema", (string)events[2]["EV"]["Tile"]);
            Assert.All(events, e => Assert.Equal(("ST123", "Maker", "M-1", "pla-key"), ((string)e["ST"], (string)e["MFR"], (string)e["PN"], (string)e["AppKey"])));
            // A successful one-time ping is recorded in storage as IsOTPSent.
            Assert.True(new LocalSettingsHelper(this.log, this.storage).IsOTPSent);
        }

        [Fact]
        public async Task WrongSecretGetsNoTokenAndKeepsTheEvent()
        {
            this.settings.IsOTPSent = false;
            var client = this.Platinum(secret: "wrong");

            // A wrong secret gets no token, so sends fail, IsOTPSent stays false and nothing
            // reaches the service.
            Assert.False(await client.LogEventAsync("kept"));
            Assert.False(await client.LogOneTimePingEventAsync());
            Assert.False(new LocalSettingsHelper(this.log, this.storage).IsOTPSent);

            Assert.True(await client.CreatePlatinumBufferDataAsync());
            var buffered = JArray.Parse(File.ReadAllText(this.bufferFile));
            // Failed events stay buffered: the file is a JSON array of one-property objects named
            // by the action.
            Assert.Equal(new[] { "LogEvent", "LogOneTimePing" }, buffered.Select(e => ((JObject)e).Properties().Single().Name));
            Assert.Empty(this.platinum.Events);
        }

        [Fact]
        public async Task DisabledOfflineOrHeaderNotReadySendsNothing()
        {
            var disabled = this.Platinum(disabled: true);
            Assert.False(await disabled.LogEventAsync("disabled"));
            // With DisablePLA even buffering reports false.
            Assert.False(await disabled.CreatePlatinumBufferDataAsync());

            this.network.IsNetworkAvailable = false;
            var offline = this.Platinum();
            Assert.False(await offline.LogEventAsync("offline"));
            // Offline, sending fails but buffering still works; the file is deleted so it does not
            // feed the next client.
            Assert.True(await offline.CreatePlatinumBufferDataAsync());
            File.Delete(this.bufferFile);

            this.network.IsNetworkAvailable = true;
            this.storage.NonWMIContainer.Values.Remove("GeoID");
            // A fresh helper is built so the missing GeoID is seen; without it the header is not
            // ready and the send fails.
            this.settings = new LocalSettingsHelper(this.log, this.storage);
            Assert.False(await this.Platinum().LogEventAsync("no geo id"));

            Assert.Empty(this.platinum.Events);
        }

        [Fact]
        public async Task BufferedEventsAreWrittenThenSentAndTheFileDeleted()
        {
            // Manufacturer is removed before buffering and restored before sending, and the sent
            // events carry Maker, so the profile is read when sending, not when buffering.
            this.storage.UwpContainer.Values.Remove("Manufacturer");
            this.settings = new LocalSettingsHelper(this.log, this.storage);
            var closing = this.Platinum();
            closing.AddEventToBuffer("b1");
            closing.AddMetricEventToBuffer("b2", "1");
            closing.LogAppCloseEvent("b3", new Dictionary<string, string> { { "Reason", "exit" } });
            Assert.True(await closing.CreatePlatinumBufferDataAsync());
            Assert.True(File.Exists(this.bufferFile));

            this.settings.Manufacturer = "Maker";
            var next = this.Platinum();
            // Not awaited, so the test polls for three events and a deleted file.
            next.ReadBufferandSendAsync();

            Assert.True(TestEnvironment.Eventually(() => this.platinum.Events.Count == 3 && !File.Exists(this.bufferFile)));
            Assert.Equal(new[] { "LogEvent", "LogMetricEvent", "LogComplexEvent" }, this.platinum.Events.Select(e => e.Action));
            Assert.All(this.platinum.Events, e => Assert.Equal("Maker", (string)JObject.Parse(e.EventJson)["MFR"]));

            next.AddEventToBuffer("b4");
            Assert.True(await next.CreatePlatinumBufferDataAsync());
            next.AddEventToBuffer("b6");
            // A direct send delivers the file's b4 and the in-memory b6 before the new b5, and
            // leaves no file.
            Assert.True(await next.LogEventAsync("b5"));
            Assert.Equal(new[] { "b4", "b6", "b5" }, this.platinum.Events.Skip(3).Select(e => (string)JObject.Parse(e.EventJson)["ET"]));
            Assert.False(File.Exists(this.bufferFile));

            // 2000 parallel adds race with repeated writes of the buffer; the final file must hold
            // exactly 2000, so no event is lost or written twice and each write keeps the file's
            // earlier entries.
            var adding = Task.Run(() => Parallel.For(0, 2000, i => next.AddEventToBuffer("p" + i)));
            while (!adding.IsCompleted)
            {
                await next.CreatePlatinumBufferDataAsync();
            }

            Assert.True(await next.CreatePlatinumBufferDataAsync());
            Assert.Equal(2000, JArray.Parse(File.ReadAllText(this.bufferFile)).Count);
        }

        [Fact]
        public void StannumItemsArriveWithTheDeviceProperties()
        {
            using (var ingestion = new InsightsIngestionService())
            {
                ingestion.Start();
                // Points the active Application Insights channel at the local ingestion service.
                TelemetryConfiguration.Active.TelemetryChannel.EndpointAddress = ingestion.EndpointAddress;
                var client = new StannumClient(this.log, new HostPlatinumConfig(this.Config()), new StannumHelper(), this.storage, new SettingsDeviceProfile(this.settings, this.storage));

                client.SetupTelemetry("user-1");
                client.TrackEvent("Plain");
                client.TrackEvent("WithProperties", new Dictionary<string, string> { { "Screen", "Home" } });
                client.TrackEvent("WithMetrics", new Dictionary<string, double> { { "Count", 2 } });
                client.TrackEvent("WithBoth", new Dictionary<string, string> { { "Screen", "Home" } }, new Dictionary<string, double> { { "Count", 2 } });
                client.TrackEvent("WithMessage", "hello");
                client.TrackTrack("a trace");
                client.TrackException(new InvalidOperationException("boom"));
                client.CustomEvent("Custom", new Dictionary<string, string> { { "Tile", "Cinema" } });
                client.FlushTelemetry();

                // Eight calls give eight items: five TrackEvent overloads, one trace, one
                // exception and one custom event; traces are named by their text and exceptions by
                // their message.
                Assert.True(TestEnvironment.Eventually(() => ingestion.Items.Count == 8));
                Assert.Equal("user-1", client.ApplicationInsightsClient.Context.User.Id);
                Assert.Equal("Laptop", client.ApplicationInsightsClient.Context.Device.Type);
                var items = ingestion.Items.ToDictionary(item => item.Name);
                Assert.Equal("MessageData", items["a trace"].Kind);
                Assert.Equal("ExceptionData", items["boom"].Kind);
                Assert.Equal("Home", items["WithBoth"].Properties["Screen"]);
                // The overload taking a string stores it in the Message property.
                Assert.Equal("hello", items["WithMessage"].Properties["Message"]);
                Assert.Equal("Cinema", items["Custom"].Properties["Tile"]);
                // Every item, whatever its kind, carries the profile's device properties and the
                // package version.
                Assert.All(items.Values, item =>
                {
                    Assert.Equal("ST123", item.Properties["ServiceTag"]);
                    Assert.Equal(("Consumer", "M-1", "en-US", "10.0.22631"), (item.Properties["LOB"], item.Properties["PN"], item.Properties["Fusion Locale"], item.Properties["OSVer"]));
                    Assert.Equal(this.storage.ApplicationVersion, item.Properties["AppVersion"]);
                });
            }
        }

        [Fact]
        public void StannumPropertyRepeatingMessageIsLoggedNotThrown()
        {
            var client = new StannumClient(this.log, new HostPlatinumConfig(this.Config()), new StannumHelper(), this.storage, new SettingsDeviceProfile(this.settings, this.storage));
            client.SetupTelemetry();

            // A caller property named Message must end in an ArgumentException that the client
            // logs to telemetry.log instead of throwing; without a user id SetupTelemetry uses
            // FUSION.
            client.TrackEvent("Clash", new Dictionary<string, string> { { "Message", "other" } });

            Assert.Equal("FUSION", client.ApplicationInsightsClient.Context.User.Id);
            var path = Path.Combine(ApplicationData.Current.LocalFolder.Path, "Logs", "telemetry.log");
            Assert.True(TestEnvironment.Eventually(() => TestEnvironment.ReadShared(path).Contains("ArgumentException - Error while Sending Log Telemetry event")));
        }

        private PlaConfig Config(string secret = "pla-secret", bool disabled = false)
        {
            // Key and default secret match those the PlatinumService was started with; PlaUri
            // comes from the running service.
            return new PlaConfig { PlaKey = "pla-key", PlaSecret = secret, PlaUri = this.platinum.PlaUri, AppInsightKey = "00000000-0000-0000-0000-000000000001", DisablePLA = disabled };
        }

        private PlatinumClient Platinum(string secret = "pla-secret", bool disabled = false)
        {
            var config = new HostPlatinumConfig(this.Config(secret, disabled));
            var profile = new SettingsDeviceProfile(this.settings, this.storage);
            var hmac = new HmacHelper();
            // One HmacHelper and one device profile go to both PlatinumHelper and the client,
            // together with the shared network flag and the current settings.
            return new PlatinumClient(this.log, config, new PlatinumHelper(this.log, config, hmac, profile), hmac, this.network, profile, this.settings);
        }
    }
}
