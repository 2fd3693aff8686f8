/*
 * Exercises NetworkUtility's cached availability flag, LocalSettingsHelper's mapping of properties
 * to keys and containers, its read, write and remove methods and its defaults for missing keys,
 * and ToastManager's rewriting of toast XML. Most checks read values back through a fresh helper
 * or straight from a container, so they test what is stored, not only what one instance holds.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Fusion.Shared.Standard.Contracts;
using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.Utilities;
using Windows.Networking.Connectivity;
using Windows.UI.Notifications;
using Xunit;

namespace Fusion.Tests
{
    public class LocalStateTests
    {
        private readonly SerilogManager log = new SerilogManager("localstate.log");
        private readonly WindowsStorageUtility storage = new WindowsStorageUtility();

        [Fact]
        public void NetworkStateAsksTheProfileIsSharedCanBeSetAndAsksAgainOnChange()
        {
            // The availability flag is a private static cache shared by every NetworkUtility;
            // nulling it through reflection makes the next instance query the connection profile
            // instead of reusing a value left by another test.
            typeof(NetworkUtility).GetField("isNetworkAvailable", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // True only when a profile exists and reports InternetAccess; with no profile the
            // null-conditional yields null, which is not equal, so false.
            var expected = NetworkInformation.GetInternetConnectionProfile()?.GetNetworkConnectivityLevel() == NetworkConnectivityLevel.InternetAccess;
            var network = new NetworkUtility(this.log);

            Assert.Equal(expected, network.IsNetworkAvailable);

            network.IsNetworkAvailable = !expected;
            Assert.Equal(!expected, new NetworkUtility(this.log).IsNetworkAvailable);

            // Calling the status-changed handler by hand, with a null sender, must drop the
            // override, so a new instance reports the profile's value again.
            network.NetworkInformationNetworkStatusChanged(null);
            Assert.Equal(expected, new NetworkUtility(this.log).IsNetworkAvailable);
        }

        [Fact]
        public void LocalSettingsPropertiesUseTheirKeysAndContainers()
        {
            // Seeded before the helper is built; GPU holds a JSON string array and
            // HardDriveDetails a one-element JSON array, which the helper returns parsed.
            this.storage.WmiStaticContainer.Values["ServiceTag"] = "ST123";
            this.storage.WmiDynamicContainer.Values["RAMSize"] = "16";
            this.storage.WmiDynamicContainer.Values["GPU"] = "[\"gpu-a\",\"gpu-b\"]";
            this.storage.WmiDynamicContainer.Values["HardDriveDetails"] = "[{}]";
            var settings = new LocalSettingsHelper(this.log, this.storage);

            settings.Manufacturer = "Maker";
            settings.Model = "M-1";
            settings.DbxSplash = "splash";
            settings.TnTDisplayIndex = 4;
            settings.WarrantyName = "Basic";

            Assert.Equal("ST123", settings.ServiceTag);
            Assert.Equal("16", settings.RAMSize);
            Assert.Equal(new[] { "gpu-a", "gpu-b" }, settings.GPU);
            Assert.Single(settings.HardDriveDetails);
            // Setters use their own keys and containers: Model lands under PN in UwpContainer,
            // TnTDisplayIndex as the string "4" under TnTIndex, which a fresh helper parses back
            // to 4.
            Assert.Equal("Maker", this.storage.UwpContainer.Values["Manufacturer"]);
            Assert.Equal("M-1", this.storage.UwpContainer.Values["PN"]);
            Assert.Equal("splash", this.storage.LocalSettings.Values["dbx_splash"]);
            Assert.Equal("4", this.storage.ServicesContainer.Values["TnTIndex"]);
            Assert.Equal("Basic", this.storage.ServicesContainer.Values["WarrantyName"]);
            Assert.Equal(4, new LocalSettingsHelper(this.log, this.storage).TnTDisplayIndex);
        }

        [Fact]
        public void CachedFirstNameAndLobFollowTheirSetters()
        {
            this.storage.NonWMIContainer.Values["FN"] = "Ann";
            this.storage.UwpContainer.Values["LOB"] = "Consumer";
            var settings = new LocalSettingsHelper(this.log, this.storage);
            Assert.Equal("Ann", settings.FirstName);
            Assert.Equal("Consumer", settings.LOB);

            // The setters replace the values read before, so the same instance returns the new
            // ones, and FirstName is written through to NonWMIContainer under FN.
            settings.FirstName = "Bea";
            settings.LOB = "Commercial";

            Assert.Equal("Bea", settings.FirstName);
            Assert.Equal("Commercial", settings.LOB);
            Assert.Equal("Bea", this.storage.NonWMIContainer.Values["FN"]);
        }

        [Fact]
        public void SettingsMethodsReadWriteAndRemoveKeys()
        {
            var settings = new LocalSettingsHelper(this.log, this.storage);

            // With no container argument the helper uses LocalSettings, so the same key read from
            // UwpContainer is missing and comes back as an empty string.
            settings.SetValuesToSettings("Plain", "one");
            Assert.Equal("one", settings.GetValuesFromSettings("Plain"));
            Assert.Equal(string.Empty, settings.GetValuesFromSettings("Plain", this.storage.UwpContainer));

            // The literal value "NULL" must leave no key behind rather than store the text.
            settings.SetValuesToSettings("Gone", "NULL");
            Assert.False(this.storage.LocalSettings.Values.ContainsKey("Gone"));

            settings.SetValuesToSettings("Removable", "x", this.storage.NonWMIContainer);
            // Removal without a container finds the key set in NonWMIContainer and reports true
            // once; Plain, which lives in LocalSettings, gives false, so this call does not reach
            // LocalSettings.
            Assert.True(settings.RemoveKeyFromSettings("Removable"));
            Assert.False(settings.RemoveKeyFromSettings("Removable"));
            Assert.False(settings.RemoveKeyFromSettings("Plain"));
        }

        [Fact]
        public void LaunchCountAndOtpAreKeyedByThePackageVersion()
        {
            var version = this.storage.ApplicationVersion;
            var settings = new LocalSettingsHelper(this.log, this.storage);

            settings.LaunchCount = "3";
            settings.IsOTPSent = false;

            // Launch count is stored under "LC_" followed by ApplicationVersion, the same string
            // GetAppVer returns.
            Assert.Equal("3", this.storage.LocalSettings.Values["LC_" + version]);
            Assert.Equal(version, settings.GetAppVer());
            Assert.False(new LocalSettingsHelper(this.log, this.storage).IsOTPSent);

            settings.IsOTPSent = true;
            Assert.True(new LocalSettingsHelper(this.log, this.storage).IsOTPSent);
        }

        [Fact]
        public void MissingKeysReadAsEmptyFalseOrNull()
        {
            var settings = new LocalSettingsHelper(this.log, this.storage);

            // On a fresh storage these keys are expected to be absent: a string reads as empty, a
            // plain bool as false, and the snooze time, retail flag and GPU list as null.
            Assert.Equal(string.Empty, settings.StorageModel);
            Assert.False(settings.IsPresenceDetectionOn);
            Assert.Null(settings.WalkAwaySnoozeEndTime);
            Assert.Null(settings.IsRetailFlag);
            Assert.Null(settings.GPU);

            var snooze = new DateTime(2026, 1, 2, 3, 4, 5);
            settings.WalkAwaySnoozeEndTime = snooze;
            settings.IsPresenceDetectionOn = true;
            settings.IsRetailFlag = false;
            Assert.Equal(snooze, settings.WalkAwaySnoozeEndTime);
            Assert.True(settings.IsPresenceDetectionOn);
            Assert.False(new LocalSettingsHelper(this.log, this.storage).IsRetailFlag);

            settings.WalkAwaySnoozeEndTime = null;
            Assert.Null(settings.WalkAwaySnoozeEndTime);
        }

        [Fact]
        public void CreateToastTagsAndSuffixesActionsAndLaunch()
        {
            var toasts = new ToastManager(this.log);
            var payload = "<toast launch=\"open\"><actions>"
                + "<action activationType=\"foreground\" arguments=\"later\" friendlyname=\"Snooze\" />"
                + "<action activationType=\"Protocol\" arguments=\"https://example.invalid/\" />"
                + "</actions></toast>";

            toasts.CreateToast(new ToastInformation { ToastName = "Reminder", XmlPayload = payload, ToastGuid = "g-1", ToastExpirationTime = 5, ApplicationId = "app" });
            var shown = ToastNotificationManager.History.GetHistory().Last();

            Assert.Equal("g-1", shown.Tag);
            // Expiry is now plus ToastExpirationTime days; the window from a minute before now+5
            // days up to now+5 days, taken after the call, allows for elapsed time.
            Assert.InRange(shown.ExpirationTime.Value.UtcDateTime, DateTime.UtcNow.AddDays(5).AddMinutes(-1), DateTime.UtcNow.AddDays(5));
            var toast = XElement.Parse(shown.Content.GetXml());
            Assert.Equal("open_g-1", (string)toast.Attribute("launch"));
            var actions = toast.Descendants("action").Select(action => (string)action.Attribute("arguments")).ToList();
            // The non-Protocol action gets arguments, friendlyname and tag joined by underscores,
            // "later"+"_Snooze"+"_g-1", and launch likewise becomes "open_g-1"; the Protocol URL
            // is untouched.
            Assert.Equal(new[] { "later_Snooze_g-1", "https://example.invalid/" }, actions);

            // Without a ToastGuid a new GUID becomes the tag; a missing launch attribute stays
            // missing, an action with no activationType is still suffixed, and expiry defaults to
            // three days.
            toasts.CreateToast(new ToastInformation { XmlPayload = "<toast><actions><action arguments=\"x\" friendlyname=\"Go\" /></actions></toast>" });
            shown = ToastNotificationManager.History.GetHistory().Last();
            Assert.True(Guid.TryParse(shown.Tag, out _));
            toast = XElement.Parse(shown.Content.GetXml());
            Assert.Null(toast.Attribute("launch"));
            Assert.Equal("x_Go_" + shown.Tag, (string)toast.Descendants("action").Single().Attribute("arguments"));
            Assert.InRange(shown.ExpirationTime.Value.UtcDateTime, DateTime.UtcNow.AddDays(3).AddMinutes(-1), DateTime.UtcNow.AddDays(3));
        }

        [Fact]
        public void EmptyOrBrokenToastPayloadShowsNothing()
        {
            var toasts = new ToastManager(this.log);
            var before = ToastNotificationManager.History.GetHistory().Count;

            // An empty payload, a foreground action lacking arguments and friendlyname, and
            // unclosed XML must each add no notification, so the history count stays the same.
            toasts.CreateToast(new ToastInformation { XmlPayload = string.Empty });
            toasts.CreateToast(new ToastInformation { XmlPayload = "<toast launch=\"a\"><actions><action activationType=\"foreground\" /></actions></toast>" });
            toasts.CreateToast(new ToastInformation { XmlPayload = "<toast" });

            Assert.Equal(before, ToastNotificationManager.History.GetHistory().Count);
        }
    }
}
