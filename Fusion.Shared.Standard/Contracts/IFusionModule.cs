namespace Fusion.Shared.Standard.Contracts
{
    /// <summary>
    /// Contract every plugin module implements. The host reads these members when it enumerates
    /// plugins, so implementations should be cheap and free of side effects.
    /// </summary>
    public interface IFusionModule
    {
        /// <summary>
        /// Gets the title String for the plugin.
        /// This property corresponds to the title of the plugin.
        /// </summary>
        string ModuleTitle { get; }

        /// <summary>
        /// Gets the Name String for the plugin.
        /// This property corresponds to the page to be launch from plugin
        /// </summary>
        string ModuleName { get; }

        /// <summary>
        /// Gets the Description String for the plugin.
        /// This property corresponds to short description about the plugin.
        /// </summary>
        string ModuleDescription { get; }

        /// <summary>
        /// Gets the BannerImagePath for the plugin.
        /// This property corresponds to the image of the plugin
        /// </summary>
        string BannerImagePath { get; }

        /// <summary>
        /// Gets the plugin version from the assembly.
        /// This method called during plugin enumeration.
        /// </summary>
        /// <returns>version number as string</returns>
        string GetPluginVersion();

        /// <summary>
        /// Report whether the plugin's feature is currently supported.
        /// This method is to check the states and conditions of the common plugin for a support.
        /// </summary>
        /// <returns>is supported</returns>
        bool IsSupported();

        /// <summary>
        /// Animation callback mechanism to know the state of animation completion
        /// </summary>
        void ConnectedUIAnimationCallback();
    }
}
