using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.Utilities;
using Fusion.Standard.Common.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Windows.UI.Composition;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Hosting;
using Windows.UI.Xaml.Shapes;

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Common Utility
    /// </summary>
    /// <seealso cref="Fusion.Standard.Utilities.ICommonUtility" />
    public class CommonUtility : ICommonUtility
    {
        /// <summary>
        /// The Language Mapping File
        /// </summary>
        private static FileInfo languageMappingFile;

        /// <summary>
        /// Class Name
        /// </summary>
        private static readonly string className = typeof(CommonUtility).Name;

        /// <summary>
        /// The handout visual
        /// </summary>
        private Visual handoutVisual;

        /// <summary>
        /// The Repository Mapper
        /// </summary>
        private Dictionary<string, string> repositoryMapper = new Dictionary<string, string>
        {
            { "learn", "{\"RepositoryName\":\"HomePageTileRepository\", \"FriendlyName\":\"Explore-Module\"}" },
            { "articles", "{\"RepositoryName\":\"ArticlePageRepository\", \"FriendlyName\":\"\"}" },
            { "cinema", "{\"RepositoryName\":\"CinemaRepository\", \"FriendlyName\":\"Cinema-Module\"}" },
            { "media", "{\"RepositoryName\":\"MediaRepository\", \"FriendlyName\":\"Media-Module\"}" },
            { "essentials", "{\"RepositoryName\":\"HomePageTileRepository\", \"FriendlyName\":\"Essentials-Module\"}" },
            { "software", "{\"RepositoryName\":\"EssentialsPageRepository\", \"FriendlyName\":\"Software\"}" },
            { "accessories", "{\"RepositoryName\":\"EssentialsPageRepository\", \"FriendlyName\":\"Accessories\"}" },
            { "registration", "{\"RepositoryName\":\"CarouselRepository\", \"FriendlyName\":\"Registration Panel\"}" },
        };

        /// <summary>
        /// The Serilog Manager
        /// </summary>
        private readonly ISerilogManager serilogManager;

        /// <summary>
        /// The Windows Storage Utility
        /// </summary>
        private readonly IWindowsStorageUtility windowsStorageUtility;

        /// <summary>
        /// Local Settings Helper
        /// </summary>
        private readonly ILocalSettingsHelper localSettingsHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonUtility" /> class.
        /// </summary>
        /// <param name="serilogManager">The serilog manager.</param>
        /// <param name="windowsStorageUtility">The windows storage utility</param>
        /// <param name="localSettingsHelper">Local Settings Helper</param>
        public CommonUtility(ISerilogManager serilogManager, IWindowsStorageUtility windowsStorageUtility, ILocalSettingsHelper localSettingsHelper)
        {
            this.serilogManager = serilogManager;
            this.windowsStorageUtility = windowsStorageUtility;
            this.localSettingsHelper = localSettingsHelper;
        }

        /// <summary>
        /// Gets servcie tag
        /// </summary>
        public string ServiceTag => localSettingsHelper.ServiceTag;

        /// <summary>
        /// Gets a value indicating whether client device is DPM enabled
        /// </summary>
        public bool IsDpmEnabled => true;

        /// <summary>
        /// Gets or sets the language mapping file.
        /// </summary>
        /// <value>
        /// The language mapping file.
        /// </value>
        public FileInfo LanguageMappingFile { get => languageMappingFile; set => languageMappingFile = value; }

        /// <summary>
        /// Converts Complex String to Camel Case
        /// </summary>
        /// <param name="inputString">Input String</param>
        /// <returns>Camel Case string</returns>
        public static string CamelCase(string inputString)
        {
            // Null, empty and all-underscore input all yield the literal string "Null", not null.
            if (string.IsNullOrEmpty(inputString))
            {
                return "Null";
            }

            // Only the first space-separated word is kept, e.g. "HELLO_WORLD again" becomes
            // "HELLOWORLD" after underscores are dropped.
            var word = inputString.Contains(' ') ? inputString.Substring(0, inputString.IndexOf(' ')) : inputString;
            word = word.Replace("_", string.Empty);
            if (word.Length == 0)
            {
                return "Null";
            }

            // Lowers the inner part of capital runs. The final ToLowerInvariant lowers everything
            // after the first char anyway, so e.g. "HELLOWORLD" ends as "Helloworld".
            word = Regex.Replace(word, "([A-Z])([A-Z]+)($|[A-Z])", m => m.Groups[1].Value + m.Groups[2].Value.ToLowerInvariant() + m.Groups[3].Value);

            return char.ToUpperInvariant(word[0]) + word.Substring(1).ToLowerInvariant();
        }

        /// <summary>
        /// Determines whether [is language combine exists].
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns>If language mapping file has the combination.</returns>
        public bool IsLanguageCombineExists(string language)
        {
            // Requires LanguageMappingFile to be set first, normally by GetLanguageMappingFile;
            // when unset the resulting exception lands in the generic catch and the method returns
            // false.
            try
            {
                var jsonArray = JArray.Parse(File.ReadAllText(this.LanguageMappingFile.FullName)).ToList();

                // Contains is a substring test, so "en" matches an entry such as "en-US". An entry
                // missing "Language" throws and is logged, giving false.
                if (jsonArray.Any(t => t["Language"].ToString().Contains(language)))
                {
                    return true;
                }
            }
            catch (ArgumentException ex)
            {
                this.serilogManager.Exception(className, "ArgumentException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (PathTooLongException ex)
            {
                this.serilogManager.Exception(className, "PathTooLongException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (DirectoryNotFoundException ex)
            {
                this.serilogManager.Exception(className, "DirectoryNotFoundException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (FileNotFoundException ex)
            {
                this.serilogManager.Exception(className, "FileNotFoundException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (IOException ex)
            {
                this.serilogManager.Exception(className, "IOException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (UnauthorizedAccessException ex)
            {
                this.serilogManager.Exception(className, "UnauthorizedAccessException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (Exception ex)
            {
                this.serilogManager.Exception(className, ex.Message ?? string.Empty);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }

            return false;
        }

        /// <summary>
        /// Gets the language mapping file.
        /// </summary>
        /// <returns>If language mapping files exists</returns>
        public bool GetLanguageMappingFile()
        {
            // A null StorageFolderPath makes the DirectoryInfo constructor throw; callers here
            // rely on their own catch blocks.
            var dir = new DirectoryInfo(this.windowsStorageUtility?.StorageFolderPath);
            // Only an exact file name match is found; a missing file leaves LanguageMappingFile
            // null and yields false.
            LanguageMappingFile = dir.GetFiles("Fusion-LanguageMapping.json").FirstOrDefault();
            if (LanguageMappingFile?.Exists == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the language default.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns>Default Language</returns>
        public string GetLanguageDefault(string language)
        {
            // Every failure path, including null or empty language and a missing mapping file,
            // falls through to "en".
            try
            {
                if (!string.IsNullOrEmpty(language))
                {
                    // The mapping file is located and re-read on every call; nothing is cached
                    // between calls.
                    if (this.GetLanguageMappingFile())
                    {
                        var jsonArray = JArray.Parse(File.ReadAllText(this.LanguageMappingFile.FullName)).ToList();
                        if (jsonArray.Any(t => t["Language"].ToString().Contains(language)))
                        {
                            // Returns the "Default" of the first entry whose Language contains the
                            // full tag, e.g. "en-US".
                            return jsonArray.Where(t => t["Language"].ToString().Contains(language)).FirstOrDefault()["Default"].ToString();
                        }

                        // Fallback: drops the last "-" segment and retries, e.g. "zh-Hant-TW"
                        // becomes "zh-Hant". Only one segment is dropped.
                        language = language.Substring(0, language.LastIndexOf('-') >= 0 ? language.LastIndexOf('-') : language.Length);
                        if (jsonArray.Any(t => t["Language"].ToString().Contains(language)))
                        {
                            return jsonArray.Where(t => t["Language"].ToString().Contains(language)).FirstOrDefault()["Default"].ToString();
                        }
                    }
                }
            }
            catch (ArgumentException ex)
            {
                this.serilogManager.Exception(className, "ArgumentException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (PathTooLongException ex)
            {
                this.serilogManager.Exception(className, "PathTooLongException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (DirectoryNotFoundException ex)
            {
                this.serilogManager.Exception(className, "DirectoryNotFoundException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (FileNotFoundException ex)
            {
                this.serilogManager.Exception(className, "FileNotFoundException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (IOException ex)
            {
                this.serilogManager.Exception(className, "IOException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (UnauthorizedAccessException ex)
            {
                this.serilogManager.Exception(className, "UnauthorizedAccessException:" + ex.Message);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }
            catch (Exception ex)
            {
                this.serilogManager.Exception(className, ex.Message ?? string.Empty);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }

            return "en";
        }

        /// <summary>
        /// Constructs the complex events.
        /// </summary>
        /// <param name="dictObject">The dictionary object.</param>
        /// <param name="lob">The lob.</param>
        /// <param name="model">The model.</param>
        /// <param name="appLaunchCount">The application launch count.</param>
        /// <param name="appVersionLaunchCount">The application version launch count.</param>
        /// <returns>
        /// Complex Events Object
        /// </returns>
        public Dictionary<string, string> ConstructComplexEvents(Dictionary<string, string> dictObject, string lob, string model, string appLaunchCount, string appVersionLaunchCount)
        {
            // Mutates and returns the caller's dictionary. Add throws ArgumentException if any of
            // these keys is already present, so it must be called once per dictionary.
            dictObject.Add("LOB", lob);
            dictObject.Add("PN", model);
            dictObject.Add("ApplicationLaunchCount", appLaunchCount);
            dictObject.Add("Application Version Launch Count", appVersionLaunchCount);
            return dictObject;
        }

        /// <summary>
        /// Gets the type of the view model.
        /// </summary>
        /// <param name="vmName">Name of the vm.</param>
        /// <returns>View Model Type</returns>
        public Type GetViewModelType(string vmName)
        {
            string defaultVm = "Fusion.ViewModels.HomeViewModel";
            this.serilogManager.Debug(className, "Get viewmodel type from " + vmName);

            // Assemblies are listed once and shared by the lookup and the default fallback.
            var assemblies = AppDomain.CurrentDomain?.GetAssemblies()?.ToList();
            try
            {
                if (!string.IsNullOrEmpty(vmName))
                {
                    // A dotted name is taken as a full type name; otherwise the short name is
                    // matched and may hit the first of several same-named types in any loaded
                    // assembly.
                    if (vmName.Contains("."))
                    {
                        return this.GetViewModelTypeByFullName(vmName, assemblies);
                    }
                    else
                    {
                        return this.GetViewModelTypeByName(vmName, assemblies);
                    }
                }
            }
            catch (Exception ex)
            {
                this.serilogManager.Exception(className, ex.Message ?? string.Empty);
                this.serilogManager.Debug(className, string.Format("{0}\n{1}", ex.InnerException, ex.StackTrace));
            }

            // Reached when vmName is empty or lookup threw. A name that is simply not found
            // returns null from the branch above instead of this default.
            return this.GetViewModelTypeByFullName(defaultVm, assemblies);
        }

        /// <summary>
        /// Gets the view model type by full name.
        /// </summary>
        /// <param name="vmFullName">Full name of the vm.</param>
        /// <param name="assemblies">The assemblies.</param>
        /// <returns>Returns view model type by full name</returns>
        private Type GetViewModelTypeByFullName(string vmFullName, List<Assembly> assemblies)
        {
            // Dynamic assemblies are skipped; GetTypes on them is not supported. The match is
            // exact and case-sensitive.
            return assemblies.Where(x => !x.IsDynamic)
                .SelectMany(y => y.GetTypes())
                .FirstOrDefault(z => z.FullName.Equals(vmFullName));
        }

        /// <summary>
        /// Gets the view model type by name.
        /// </summary>
        /// <param name="vmName">Name of the vm.</param>
        /// <param name="assemblies">The assemblies.</param>
        /// <returns>Returns view model type by name</returns>
        private Type GetViewModelTypeByName(string vmName, List<Assembly> assemblies)
        {
            return assemblies.Where(x => !x.IsDynamic)
                .SelectMany(y => y.GetTypes())
                .FirstOrDefault(z => z.Name.Equals(vmName));
        }

        /// <summary>
        /// Gets Repository Type for Repository name
        /// </summary>
        /// <param name="pageName">The Page name</param>
        /// <returns>Returns Repository Type for Repository name</returns>
        public RepositoryMapper GetRepositoryType(string pageName)
        {
            // ContainsKey throws on a null pageName. Unknown pages return null.
            if (repositoryMapper.ContainsKey(pageName))
            {
                // A fresh object is deserialized each call, so changing RepositoryName never
                // alters the stored mapping.
                var repo = JsonConvert.DeserializeObject<RepositoryMapper>(repositoryMapper[pageName]);
                // Builds an assembly-qualified name, e.g. "cinema" gives
                // "Fusion.DAL.Repository.CinemaRepository,Fusion.DAL".
                repo.RepositoryName = $"Fusion.DAL.Repository.{repo.RepositoryName},Fusion.DAL";
                return repo;
            }

            return null;
        }

        /// <summary>
        /// Modify High Contrast Settings
        /// </summary>
        /// <param name="view">The element</param>
        /// <param name="xamlUtils">The xaml utils</param>
        /// <param name="parentElement">The parent element</param>
        /// <param name="childElement">The child element</param>
        /// <param name="opacity">The opacity</param>
        public void ModifyHighContrastSettings(FrameworkElement view, Type xamlUtils, string parentElement, string childElement, double opacity)
        {
            // FindFirstFrameworkElementByName is found by reflection and closed over
            // FrameworkElement. Any null along the chain leaves rectangle null and nothing changes.
            var method = xamlUtils?.GetMethod("FindFirstFrameworkElementByName");
            var generic = method?.MakeGenericMethod(typeof(FrameworkElement));
            var data = new object[] { view, parentElement };
            // The cast to Rectangle throws if the named child exists but is another element type.
            var rectangle = (Rectangle)((FrameworkElement)generic?.Invoke(xamlUtils, data))?.FindName(childElement);
            if (rectangle != null)
            {
                this.handoutVisual = ElementCompositionPreview.GetElementVisual(rectangle);
                // The opacity is narrowed to float, as the Composition Visual requires.
                this.handoutVisual.Opacity = (float)opacity;
            }
        }
    }
}
