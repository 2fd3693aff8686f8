/*
 * Builds one Serilog file logger writing to a file in the app's local Logs folder, and exposes
 * four level methods over it. Each method prefixes the message with a level tag and the class
 * name, separated by tabs, and formats the text with string.Format. The minimum level is
 * Information, so Debug calls produce no output from this logger. Info with segregate set writes a
 * fixed separator line and ignores the format and args.
 */
using Serilog;
using System;
using System.IO;
using Windows.Storage;

namespace Fusion.Shared.Standard.LogManager
{

    public class BaseSeriLogManager : IBaseSeriLogManager
    {
        private readonly ILogger log;
        private readonly string logFolderPath;
        private readonly string logFilePath;

        /// <summary>
        /// A null or empty file name, or one containing "/0/0", is replaced by "fusn.log".
        /// </summary>
        public BaseSeriLogManager(string fileName)
        {
            try
            {

                this.CreateLogFolder("Logs");
                fileName = (string.IsNullOrEmpty(fileName) || fileName.Contains("/0/0")) ? "fusn.log" : fileName;
                this.logFolderPath = Path.Combine(ApplicationData.Current.LocalFolder.Path, "Logs");
                this.logFilePath = this.logFolderPath + "//" + fileName;
                // Caps the file at 1073741824 bytes (1 GiB) and keeps one file, never rolled by
                // time; Serilog stops writing once the cap is reached. Shared mode lets several
                // processes write to the same file, and buffered events are flushed every 5
                // seconds.
                this.log = new LoggerConfiguration()
                                .WriteTo
                                .File(this.logFilePath, fileSizeLimitBytes: 1073741824, shared: true, flushToDiskInterval: TimeSpan.FromSeconds(5), rollingInterval: RollingInterval.Infinite, outputTemplate: "{Timestamp:MM-dd-yyyy HH:mm:ss.fff}  {Message:} {NewLine} {Exception}")
                                .MinimumLevel
                                .Information()
                                .CreateLogger();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Formats like the other methods, but events below the Information minimum level are
        /// dropped. For example, Debug("Shell", "{0} ms", 12) would build "Debug\t[Shell]\t12 ms"
        /// and then discard it.
        /// </summary>
        public void Debug(string classname, string format, params object[] args)
        {
            // A null or empty format logs just the prefix and skips string.Format.
            if (string.IsNullOrEmpty(format))
            {
                var data = "Debug\t[" + classname + "]\t";
                this.log.Debug(data);
            }
            else
            {
                var data = "Debug\t[" + classname + "]\t" + string.Format(format, args);
                this.log.Debug(data);
            }
        }

        /// <summary>
        /// Because args follows the optional bool, a caller passing args must give segregate
        /// explicitly. For example, Info("Home", "Loaded {0}", false, 3) writes "
        /// Info\t[Home]\tLoaded 3".
        /// </summary>
        public void Info(string classname, string format, bool segregate = false, params object[] args)
        {
            if (segregate)
            {
                this.log.Information("  Info\t[" + classname + "]\t=================================================================================================");
            }
            else
            {
                // A null format throws ArgumentNullException from string.Format in this branch.
                this.log.Information("  Info\t[" + classname + "]\t" + string.Format(format, args));
            }
        }

        /// <summary>
        /// The format must be a valid composite format string, or string.Format throws
        /// FormatException before anything is logged.
        /// </summary>
        public void Error(string classname, string format, params object[] args)
        {
            this.log.Error("  Error\t[" + classname + "]\t" + string.Format(format, args));
        }

        /// <summary>
        /// Writes at Fatal level under a "Fatal" tag, not at Error level.
        /// </summary>
        public void Exception(string classname, string format, params object[] args)
        {
            this.log.Fatal("  Fatal\t[" + classname + "]\t" + string.Format(format, args));
        }

        /// <summary>
        /// OpenIfExists reuses an existing Logs folder instead of failing or renaming.
        /// </summary>
        private void CreateLogFolder(string logFolderName)
        {
            ApplicationData.Current.LocalFolder
                .CreateFolderAsync(logFolderName, CreationCollisionOption.OpenIfExists);
        }

    }
}
