namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Defines the <see cref="IBackgroundTaskHelper" />
    /// </summary>
    public interface IBackgroundTaskHelper
    {
        /// <summary>
        /// The IsBackGroundTaskRegistered.
        /// </summary>
        /// <param name="taskName">The taskName<see cref="string"/></param>
        /// <returns>The <see cref="bool"/></returns>
        bool IsBackGroundTaskRegistered(string taskName);

        /// <summary>
        /// The UnRegisterBackgroundTask.
        /// </summary>
        /// <param name="taskName">The taskName<see cref="string"/></param>
        /// <returns>The <see cref="bool"/></returns>
        bool UnRegisterBackgroundTask(string taskName);
    }
}
