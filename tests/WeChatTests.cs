/*
 * Checks the WeChat signature helper, then the repository's registration check against a local
 * WeChatService that knows one tag and one key. A known tag with the right key gives true; an
 * unknown tag, a wrong key or a wrong path give false. A listener that accepts connections but
 * never replies drives the check into its timeout, which must give false and write a log line.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Fusion.Shared.Standard.LogManager;
using Fusion.Standard.Utilities;
using Fusion.Standard.Utilities.Repository;
using Fusion.Stubs.Services;
using Windows.Storage;
using Xunit;

namespace Fusion.Tests
{
    public class WeChatTests
    {
        private readonly SerilogManager log = new SerilogManager("wechat.log");

        [Fact]
        public void SignatureIsSha1OfTheSortedParts()
        {
            // The parts are passed out of order, so this fixed digest only matches if the method
            // orders them before hashing.
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", WXBizMsgCrypt.GenarateSinature("b", "c", "a"));
        }

        [Fact]
        public async Task RegistrationIsTrueOnlyForARegisteredTagWithAValidSignature()
        {
            using (var service = new WeChatService("wx-key", "ST-REG"))
            {
                var config = new FusionConfigHelper();
                // Start returns the base URL that the repository calls.
                config.Add("WeChatUri", service.Start());
                config.Add("WeChatKey", "wx-key");
                var repository = new WeChatDataRepository(config, this.log);

                Assert.True(await repository.CheckWechatRegisterStatusAsync("ST-REG", "Consumer"));
                Assert.False(await repository.CheckWechatRegisterStatusAsync("ST-OTHER", "Consumer"));

                config.Update("WeChatKey", "wrong");
                Assert.False(await repository.CheckWechatRegisterStatusAsync("ST-REG", "Consumer"));

                config.Update("WeChatKey", "wx-key");
                config.Update("WeChatUri", service.BaseUrl + "missing/");
                Assert.False(await repository.CheckWechatRegisterStatusAsync("ST-REG", "Consumer"));
            }
        }

        [Fact]
        public async Task RegistrationTimesOutAsFalse()
        {
            // Port 0 lets the OS choose a free port; connections are accepted but never answered.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                var config = new FusionConfigHelper();
                config.Add("WeChatUri", $"http://127.0.0.1:{((IPEndPoint)silent.LocalEndpoint).Port}/");
                var repository = new WeChatDataRepository(config, this.log);

                Assert.False(await repository.CheckWechatRegisterStatusAsync("ST-REG", "Consumer"));
                var path = Path.Combine(ApplicationData.Current.LocalFolder.Path, "Logs", "wechat.log");
                // Polls because the log is flushed in the background, and reads with sharing
                // because the logger keeps the file open.
                Assert.True(TestEnvironment.Eventually(() => TestEnvironment.ReadShared(path).Contains("WeChat registration status api timed out")));
            }
            finally
            {
                silent.Stop();
            }
        }
    }
}
