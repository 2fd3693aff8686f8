/*
 * Checks that SerilogManager writes level, bracketed class name and message to its named file
 * under LocalFolder\Logs, defaulting to fusn.log, and that HmacHelper signs sorted key=value pairs
 * with HMAC-SHA512 and makes random hex strings. Log assertions poll until the expected text is in
 * the file before checking it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.Utilities;
using Windows.Storage;
using Xunit;

namespace Fusion.Tests
{
    public class LoggingAndHmacTests
    {
        [Fact]
        public void SerilogManagerWritesLevelAndClassNameToItsFileInTheLogsFolder()
        {
            var path = Path.Combine(ApplicationData.Current.LocalFolder.Path, "Logs", "job1.log");
            var log = new SerilogManager("job1.log");

            // The Info call passing true must not write its message; Debug is filtered out and
            // Exception is written at Fatal level.
            log.Info("Alpha", "started {0}", false, 7);
            log.Error("Beta", "failed {0}", "x");
            log.Exception("Gamma", "crashed");
            log.Debug("Delta", "hidden");
            log.Info("Alpha", "ignored {0}", true, 1);

            Assert.True(TestEnvironment.Eventually(() => TestEnvironment.ReadShared(path).Contains("=====")));
            var text = TestEnvironment.ReadShared(path);
            Assert.Contains("Info\t[Alpha]\tstarted 7", text);
            Assert.Contains("Error\t[Beta]\tfailed x", text);
            Assert.Contains("Fatal\t[Gamma]\tcrashed", text);
            Assert.Contains("Info\t[Alpha]\t=================", text);
            Assert.DoesNotContain("ignored", text);
            Assert.DoesNotContain("hidden", text);
        }

        [Fact]
        public void SerilogManagerWithoutNameWritesFusnLog()
        {
            var marker = Guid.NewGuid().ToString();
            new SerilogManager().Info("Default", marker, false);

            var path = Path.Combine(ApplicationData.Current.LocalFolder.Path, "Logs", "fusn.log");
            Assert.True(TestEnvironment.Eventually(() => TestEnvironment.ReadShared(path).Contains(marker)));
        }

        [Fact]
        public void GenerateHmacSignsSortedPairsWithHmacSha512()
        {
            var hmac = new HmacHelper();
            // Keys sort to Entropy before SerialNumber whatever the insertion order, each pair is
            // key=value and pairs join with |, then HMAC-SHA512 over UTF-8 with the secret as key,
            // in Base64.
            var expected = Convert.ToBase64String(new HMACSHA512(Encoding.UTF8.GetBytes("s3cret")).ComputeHash(Encoding.UTF8.GetBytes("Entropy=e1|SerialNumber=SN1")));

            Assert.Equal(expected, hmac.GenerateHmac("s3cret", new Dictionary<string, string> { { "SerialNumber", "SN1" }, { "Entropy", "e1" } }));
            Assert.Equal(expected, hmac.ComputeHash("s3cret", "Entropy=e1|SerialNumber=SN1"));
            Assert.NotEqual(expected, hmac.ComputeHash("other", "Entropy=e1|SerialNumber=SN1"));
        }

        [Fact]
        public void MakeRandomStringGivesNewHexEachCall()
        {
            var hmac = new HmacHelper();
            var first = hmac.MakeRandomString();

            // 64 lowercase hex digits encode 32 bytes; two calls must differ.
            Assert.Matches("^[0-9a-f]{64}$", first);
            Assert.NotEqual(first, hmac.MakeRandomString());
        }
    }
}
