using System;
using System.Collections.Generic;
using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.Utilities;
using Fusion.Standard.Common;
using Fusion.Standard.Utilities;
using Windows.ApplicationModel.Background;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Hosting;
using Windows.UI.Xaml.Shapes;
using Xunit;

namespace Fusion.ViewModels
{
    /// <summary>
    /// Stands in for the app's view models, which GetViewModelType looks up by name.
    /// </summary>
    public class HomeViewModel
    {
    }

    /// <summary>
    /// Must be found both by its full name and by its bare class name.
    /// </summary>
    public class SettingsViewModel
    {
    }
}

namespace Fusion.Tests
{
    /// <summary>
    /// The app's XAML utilities, which ModifyHighContrastSettings finds by reflection.
    /// </summary>
    public static class XamlUtilities
    {
        /// <summary>
        /// Returns null when the named element is missing or is not a T.
        /// </summary>
        public static T FindFirstFrameworkElementByName<T>(FrameworkElement root, string name) where T : FrameworkElement
        {
            return root.FindName(name) as T;
        }
    }

    public class UtilitiesTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own logger and
        /// storage objects, all writing to the one utilities.log.
        /// </summary>
        private readonly SerilogManager log = new SerilogManager("utilities.log");
        private readonly WindowsStorageUtility storage = new WindowsStorageUtility();

        [Fact]
        public void AccessoriesSupportComesFromTheResponseDataWhenOnline()
        {
            var network = new NetworkUtility(this.log) { IsNetworkAvailable = true };
            var accessories = new AccessoriesInfoProvider(network, this.log);
            Assert.False(accessories.IsRegionSupport());
            Assert.False(accessories.IsModelSupport());

            // Region support follows AccessoriesSupported alone, while model support also needs
            // LaunchType "Internal-Launch", as the switch to "External" shows.
            accessories.AccessoriesResponseData = new AccessoriesInfoData { AccessoriesSupported = true, LaunchType = "Internal-Launch" };
            Assert.True(accessories.IsRegionSupport());
            Assert.True(accessories.IsModelSupport());

            accessories.AccessoriesResponseData.LaunchType = "External";
            Assert.False(accessories.IsModelSupport());

            // Offline, region support is false even though the response data still says supported.
            network.IsNetworkAvailable = false;
            Assert.False(accessories.IsRegionSupport());
            // Restores availability, since the network cache is process-wide state that later
            // tests see.
            network.IsNetworkAvailable = true;
        }

        [Fact]
        public void RelaysRaiseTheirEvents()
        {
            var article = new ArticleTelemetryHelper();
            var community = new CommunityHelper();
            (string, string) feedback = default;
            var loaded = false;
            article.MessageReceived += (message, button) => feedback = (message, button);
            community.CommunityDOMLoaded += () => loaded = true;

            article.SendFeedbackData("useful", "yes");
            community.DomContentLoaded();

            Assert.Equal(("useful", "yes"), feedback);
            Assert.True(loaded);
        }

        [Fact]
        public void BackgroundTasksAreFoundAndUnregisteredByExactName()
        {
            var tasks = new BackgroundTaskHelper(this.log);
            // Registers directly through the builder, so the helper has to find tasks it did not
            // create itself.
            new BackgroundTaskBuilder { Name = "SyncTask" }.Register();

            Assert.True(tasks.IsBackGroundTaskRegistered("SyncTask"));
            // Name matching is case-sensitive, for lookup and for unregistering alike.
            Assert.False(tasks.IsBackGroundTaskRegistered("synctask"));
            Assert.False(tasks.UnRegisterBackgroundTask("synctask"));
            Assert.True(tasks.UnRegisterBackgroundTask("SyncTask"));
            Assert.False(tasks.IsBackGroundTaskRegistered("SyncTask"));
            // A second unregister finds nothing and reports false.
            Assert.False(tasks.UnRegisterBackgroundTask("SyncTask"));
        }

        [Fact]
        public void LanguageMappingFallsBackOneSegmentThenToEnglish()
        {
            var common = new CommonUtility(this.log, this.storage, new LocalSettingsHelper(this.log, this.storage));

            // The mapping file has to be loaded before any of the lookups below.
            Assert.True(common.GetLanguageMappingFile());
            Assert.True(common.IsLanguageCombineExists("de-AT"));
            Assert.False(common.IsLanguageCombineExists("xx-YY"));
            // One trailing segment is dropped: "de-AT" gives "de" and "zh-Hant-TW" gives
            // "zh-Hant"; an unknown or empty tag ends at "en".
            Assert.Equal("de", common.GetLanguageDefault("de-AT"));
            Assert.Equal("zh-Hant", common.GetLanguageDefault("zh-Hant-TW"));
            Assert.Equal("en", common.GetLanguageDefault("xx-YY"));
            Assert.Equal("en", common.GetLanguageDefault(string.Empty));
        }

        [Fact]
        public void LookUpsFindViewModelsRepositoriesAndServiceTag()
        {
            // Written before the utility is built; ServiceTag then returns this value.
            this.storage.WmiStaticContainer.Values["ServiceTag"] = "ST123";
            var common = new CommonUtility(this.log, this.storage, new LocalSettingsHelper(this.log, this.storage));

            Assert.Equal(typeof(Fusion.ViewModels.SettingsViewModel), common.GetViewModelType("Fusion.ViewModels.SettingsViewModel"));
            Assert.Equal(typeof(Fusion.ViewModels.SettingsViewModel), common.GetViewModelType("SettingsViewModel"));
            // An empty name gives HomeViewModel, and an unknown one gives null rather than an
            // exception.
            Assert.Equal(typeof(Fusion.ViewModels.HomeViewModel), common.GetViewModelType(string.Empty));
            Assert.Null(common.GetViewModelType("MissingViewModel"));

            // The key "cinema" yields an assembly-qualified "type,assembly" name plus a friendly
            // name; unknown keys give null.
            var cinema = common.GetRepositoryType("cinema");
            Assert.Equal(("Fusion.DAL.Repository.CinemaRepository,Fusion.DAL", "Cinema-Module"), (cinema.RepositoryName, cinema.FriendlyName));
            Assert.Null(common.GetRepositoryType("unknown"));
            Assert.Equal("ST123", common.ServiceTag);
        }

        [Fact]
        public void CamelCaseComplexEventsAndBase36()
        {
            // Underscores vanish, only the first letter stays upper case and text after the first
            // space is dropped; a string of nothing but underscores gives "Null".
            Assert.Equal("Helloworld", CommonUtility.CamelCase("HELLO_WORLD again"));
            Assert.Equal("Null", CommonUtility.CamelCase("__"));

            var common = new CommonUtility(this.log, this.storage, new LocalSettingsHelper(this.log, this.storage));
            var events = common.ConstructComplexEvents(new Dictionary<string, string> { { "Tile", "Cinema" } }, "Consumer", "M-1", "9", "2");
            // The caller's key comes first, followed by the four added keys in a fixed order.
            Assert.Equal(new[] { "Tile", "LOB", "PN", "ApplicationLaunchCount", "Application Version Launch Count" }, events.Keys);
            // A dictionary that already holds the added keys makes the call throw.
            Assert.Throws<ArgumentException>(() => common.ConstructComplexEvents(events, "Consumer", "M-1", "9", "2"));

            // "1Z" is 1 × 36 + 35 = 71; an empty string gives 0.
            Assert.Equal(71, Converters.Base36decode("1Z"));
            Assert.Equal(0, Converters.Base36decode(string.Empty));
        }

        [Fact]
        public void HighContrastSetsTheOpacityOfTheNamedRectangle()
        {
            // The tree is view, then the panel "Handout", then the rectangle "HandoutImage", so
            // the method has to find the parent first and then the child inside it.
            var rectangle = new Rectangle { Name = "HandoutImage" };
            var parent = new Panel { Name = "Handout" };
            parent.Children.Add(rectangle);
            var view = new Panel();
            view.Children.Add(parent);
            var common = new CommonUtility(this.log, this.storage, new LocalSettingsHelper(this.log, this.storage));

            common.ModifyHighContrastSettings(view, typeof(XamlUtilities), "Handout", "HandoutImage", 0.4);

            // Visual opacity is a float, hence 0.4f; no child visual is attached to the rectangle.
            Assert.Equal(0.4f, ElementCompositionPreview.GetElementVisual(rectangle).Opacity);
            Assert.Null(ElementCompositionPreview.GetElementChildVisual(rectangle));
        }
    }
}
