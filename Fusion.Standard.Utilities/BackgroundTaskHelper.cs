using Fusion.Shared.Standard.LogManager;
using System;
using Windows.ApplicationModel.Background;

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Background Task Helper
    /// </summary>
    /// <seealso cref="Fusion.Standard.Utilities.IBackgroundTaskHelper" />
    public class BackgroundTaskHelper : IBackgroundTaskHelper
    {
        /// <summary>
        /// Class Name
        /// </summary>
        private static readonly string className = typeof(BackgroundTaskHelper).Name;

        /// <summary>
        /// The Serilog Manager
        /// </summary>
        private readonly ISerilogManager serilogManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="BackgroundTaskHelper" /> class.
        /// </summary>
        /// <param name="serilogManager">The serilog manager.</param>
        public BackgroundTaskHelper(ISerilogManager serilogManager)
        {
            this.serilogManager = serilogManager;
        }

        /// <summary>
        /// Is Background Task Registered
        /// </summary>
        /// <param name="taskName">Name of the Task</param>
        /// <returns>
        ///   <c>true</c> if [is back ground task registered] [the specified task name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsBackGroundTaskRegistered(string taskName)
        {
            // Matching is ordinal and case-sensitive, so "Sync" and "sync" are different tasks.
            // Returns on the first match.
            foreach (var task in BackgroundTaskRegistration.AllTasks)
            {
                if (string.CompareOrdinal(task.Value.Name, taskName) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Un Register Background Task
        /// </summary>
        /// <param name="taskName">Name of the Task</param>
        /// <returns>True if successfully un-register task, else False</returns>
        public bool UnRegisterBackgroundTask(string taskName)
        {
            try
            {
                // Only the first task with a matching name is unregistered; any later duplicates
                // under the same name stay registered.
                foreach (var task in BackgroundTaskRegistration.AllTasks)
                {
                    if (string.CompareOrdinal(task.Value.Name, taskName) == 0)
                    {
                        // Passing true also cancels an instance of the task that is currently
                        // running.
                        task.Value.Unregister(true);

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                this.serilogManager.Exception(className, "Exception while Un-registering background task", ex.Message);
                this.serilogManager.Debug(className, "Inner Exception - {0} \n Stack Trace -{1}", ex.InnerException, ex.StackTrace);
            }

            // False covers both "no task with that name" and "an exception was thrown", so callers
            // cannot tell them apart.
            return false;
        }
    }
}
