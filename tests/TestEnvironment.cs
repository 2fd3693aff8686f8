using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Xunit;

// The parts keep process-wide state (local settings, the network cache, the local folder), as on UWP.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fusion.Tests
{
    internal static class TestEnvironment
    {
        /// <summary>
        /// Points the app's local folder at a new temporary directory before any test touches it.
        /// </summary>
        [ModuleInitializer]
        internal static void UseTemporaryLocalFolder()
        {
            Environment.SetEnvironmentVariable("FUSION_LOCAL_FOLDER", Path.Combine(Path.GetTempPath(), "fusion-tests-" + Guid.NewGuid().ToString("N")));
        }

        /// <summary>
        /// Waits up to ten seconds for a condition that a background send or a log flush makes true.
        /// </summary>
        internal static bool Eventually(Func<bool> condition)
        {
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.UtcNow > deadline)
                {
                    return false;
                }

                Thread.Sleep(100);
            }

            return true;
        }

        /// <summary>
        /// Reads a log file that its writer still holds open.
        /// </summary>
        internal static string ReadShared(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }

            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
