using System;
using System.IO;
using Fusion.Standard.Common.Models;
using Windows.UI.Xaml;

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Defines the <see cref="ICommonUtility"/>.
    /// </summary>
    public interface ICommonUtility
    {
        /// <summary>
        /// Gets or sets LanguageMappingFile.
        /// </summary>
        FileInfo LanguageMappingFile { get; set; }

        /// <summary>
        /// Gets ServiceTag.
        /// </summary>
        string ServiceTag { get; }

        /// <summary>
        /// Returns IsdpmEnabled or isEPeatEnabled.
        /// </summary>
        bool IsDpmEnabled { get; }

        /// <summary>
        /// Check Language Combine Folder
        /// </summary>
        /// <param name="language">string language</param>
        /// <returns>bool</returns>
        bool IsLanguageCombineExists(string language);

        /// <summary>
        /// Get language mapping file
        /// </summary>
        /// <returns>bool</returns>
        bool GetLanguageMappingFile();

        /// <summary>
        /// Get language by OSLocale
        /// </summary>
        /// <param name="language">Input language</param>
        /// <returns>string</returns>
        string GetLanguageDefault(string language);

        /// <summary>
        /// Gets  type of ViewModel in namespase 'Fusion.ViewModels'
        /// </summary>
        /// <param name="vmName">ViewModel name</param>
        /// <returns>ViewModelType</returns>
        Type GetViewModelType(string vmName);
        
        /// <summary>
        /// To Repository Mapper for menu and their respecitive views and components
        /// </summary>
        /// <param name="pageName">page Name</param>
        /// <returns>RepositoryMapper</returns>
        RepositoryMapper GetRepositoryType(string pageName);

        /// <summary>
        /// ModifyHighContrastSettings
        /// </summary>
        /// <param name="view">FrameworkElement view</param>
        /// <param name="xamlUtils">Xaml Utils </param>
        /// <param name="parentControl">Parent Control  parameter to Modify High Contrast Settings</param>
        /// <param name="childControl">Child Control parameter to Modify High Contrast Settings</param>
        /// <param name="opacity">Opacity</param>
        void ModifyHighContrastSettings(FrameworkElement view, Type xamlUtils, string parentControl, string childControl, double opacity);
    }
}
