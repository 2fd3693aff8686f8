// The host app's part, and no more: starts the stand-in services on 127.0.0.1, points the settings at
// them, wires the libraries' classes as the app does, and prints what each job gave and what the
// services received.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Fusion.Example;
using Fusion.Shared.Standard.Contracts;
using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.TelemetryManager;
using Fusion.Shared.Standard.Utilities;
using Fusion.Standard.Utilities;
using Fusion.Standard.Utilities.Repository;
using Fusion.Stubs.Services;
using Microsoft.ApplicationInsights.Extensibility;
using Windows.UI.Notifications;

// This key and secret must equal PlaKey and PlaSecret in the PlaConfig below. PlatinumService
// answers 401 when the PlatinumAuthorizationKey header or the HMAC over Entropy and SerialNumber
// does not match them.
using var platinum = new PlatinumService("example-pla-key", "example-pla-secret");
using var ingestion = new InsightsIngestionService();
// The key must equal the "WeChatKey" value added below, or the service answers with errcode 40001.
// ST123 is the only registered tag, and it is the one WriteDevice stores.
using var weChat = new WeChatService("example-wechat-key", "ST123");
platinum.Start();
ingestion.Start();
TelemetryConfiguration.Active.TelemetryChannel.EndpointAddress = ingestion.EndpointAddress;
var fusionConfig = new FusionConfigHelper();
// Start returns the service's base address, stored as "WeChatUri". Dictionary.Add throws on a
// duplicate key, so each key is added only once.
fusionConfig.Add("WeChatUri", weChat.Start());
fusionConfig.Add("WeChatKey", "example-wechat-key");

var log = new SerilogManager("example.log");
var storage = new WindowsStorageUtility();
// The device fields are written before the settings helper is created over the same storage.
SettingsDeviceProfile.WriteDevice(storage);
var settings = new LocalSettingsHelper(log, storage);
var network = new NetworkUtility(log);
// This prints the value taken from the connection profile, before the line below overrides it.
Console.WriteLine($"Network available (connection profile): {network.IsNetworkAvailable}");
// The services stand on this machine, so the app's network state is set to reach them.
network.IsNetworkAvailable = true;

var hmac = new HmacHelper();
var deviceProfile = new SettingsDeviceProfile(settings, storage);
var platinumConfig = new HostPlatinumConfig(new PlaConfig
{
    PlaKey = "example-pla-key",
    PlaSecret = "example-pla-secret",
    PlaUri = platinum.PlaUri,
    AppInsightKey = "00000000-0000-0000-0000-000000000001",
});
// The helper and the client share one HmacHelper and one device profile.
var platinumClient = new PlatinumClient(log, platinumConfig, new PlatinumHelper(log, platinumConfig, hmac, deviceProfile), hmac, network, deviceProfile, settings);
var stannumClient = new StannumClient(log, platinumConfig, new StannumHelper(), storage, deviceProfile);

// The service stores an event only after a signed GetToken call and a post carrying that token, so
// the list printed below holds only accepted events.
var sent = await platinumClient.LogEventAsync("ExampleStarted");
Console.WriteLine($"Platinum LogEventAsync: {sent}");
foreach (var received in platinum.Events)
{
    Console.WriteLine($"  Platinum service received {received.Action}: {received.EventJson}");
}

stannumClient.SetupTelemetry();
stannumClient.TrackEvent("ExampleStarted", "Hello from the example");
await stannumClient.FlushTelemetry();
// The channel sends in the background, so this polls up to 50 times at 100 ms, about 5 seconds in
// all, and stops as soon as one item arrives.
for (var waited = 0; ingestion.Items.Count == 0 && waited < 50; waited++)
{
    Thread.Sleep(100);
}

Console.WriteLine($"Stannum TrackEvent: {ingestion.Items.Count} item(s) received");
foreach (var item in ingestion.Items)
{
    Console.WriteLine($"  Ingestion received {item.Kind} '{item.Name}': {string.Join(", ", item.Properties.Select(p => p.Key + "=" + p.Value))}");
}

// This is true only when the query signature matches the shared key and the posted sncode is a
// registered tag.
var registered = await new WeChatDataRepository(fusionConfig, log).CheckWechatRegisterStatusAsync(settings.ServiceTag, settings.LOB);
Console.WriteLine($"WeChat registration of {settings.ServiceTag}: {registered}");

new ToastManager(log).CreateToast(new ToastInformation
{
    ToastName = "Welcome",
    XmlPayload = "<toast launch=\"open\"><visual><binding template=\"ToastGeneric\"><text>Welcome</text></binding></visual>"
        + "<actions><action activationType=\"foreground\" arguments=\"tour\" content=\"Take the tour\" friendlyname=\"Tour\" /></actions></toast>",
});
// LastOrDefault gives null when no toast was added to the history, and the null case is printed as
// "none shown".
var toast = ToastNotificationManager.History.GetHistory().LastOrDefault();
Console.WriteLine(toast == null ? "Toast: none shown" : $"Toast shown, tag {toast.Tag}, expires {toast.ExpirationTime:u}: {toast.Content.GetXml()}");

Console.WriteLine($"Log file: {Path.Combine(storage.LocalFolderPath, "Logs", "example.log")}");
