/*
 * Writes signed XML files into LocalFolder\Simulator and checks how SimulatorDataHelper and
 * SoftwareSimulator read them. Each test's constructor publishes a self-signed certificate for one
 * static RSA key as Certificate\mdcfg.cer in the installed location, so files signed by
 * WriteSigned verify and altered ones fail. Tests cover flattening of verified data, deletion of
 * tampered files, rejection of unknown types and mapping of software flags to True or False.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.Utilities;
using Fusion.Standard.Utilities;
using Windows.ApplicationModel;
using Windows.Storage;
using Xunit;

namespace Fusion.Tests
{
    public class SimulatorTests
    {
        /// <summary>
        /// Static, so every test instance signs with the same key the constructor certifies.
        /// </summary>
        private static readonly RSA SigningKey = RSA.Create(2048);
        private readonly SerilogManager log = new SerilogManager("simulator.log");
        private readonly string folder = Path.Combine(ApplicationData.Current.LocalFolder.Path, "Simulator");

        public SimulatorTests()
        {
            var request = new CertificateRequest("CN=Simulator", SigningKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            // Valid from a day ago to a day ahead; only the public part is exported.
            using (var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1)))
            {
                var certificateFolder = Path.Combine(Package.Current.InstalledLocation.Path, "Certificate");
                Directory.CreateDirectory(certificateFolder);
                File.WriteAllBytes(Path.Combine(certificateFolder, "mdcfg.cer"), certificate.Export(X509ContentType.Cert));
            }

            Directory.CreateDirectory(this.folder);
        }

        [Fact]
        public void SignedFileIsReadAndFlattened()
        {
            this.WriteSigned("SysInfo", "<SysInfo><Model>M-1</Model><Memory><MaxRAM>64</MaxRAM><RAM>16</RAM><CPU>i7</CPU></Memory><Battery><Health>Good</Health></Battery></SysInfo>");
            var simulator = new SimulatorDataHelper(this.log);

            var sysInfo = simulator.SysInfoDic();

            // Children of Memory become top-level keys while Battery keeps its own name with its
            // single child's value; keys follow document order and the Signature element is
            // absent.
            Assert.Equal(new[] { "Model", "MaxRAM", "RAM", "CPU", "Battery" }, sysInfo.Keys);
            Assert.Equal(("M-1", "64", "16", "i7", "Good"), (sysInfo["Model"], sysInfo["MaxRAM"], sysInfo["RAM"], sysInfo["CPU"], sysInfo["Battery"]));
            Assert.Equal("16", simulator.GetDicValue(sysInfo, "RAM"));
            // A missing key gives null, but a null dictionary gives an empty string.
            Assert.Null(simulator.GetDicValue(sysInfo, "Missing"));
            Assert.Equal(string.Empty, simulator.GetDicValue(null, "RAM"));
        }

        [Fact]
        public void TamperedFileReadsAsNullAndIsDeleted()
        {
            var path = this.WriteSigned("Warranty", "<Warranty><End>2027-01-01</End></Warranty>");
            // Changing the text after signing breaks the signature, which must make the read
            // return null and delete the file.
            File.WriteAllText(path, File.ReadAllText(path).Replace("2027", "2099"));
            var simulator = new SimulatorDataHelper(this.log);

            Assert.Null(simulator.WarrantyDic());
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void UnknownTypeReadsNothing()
        {
            this.WriteSigned("Other", "<Other><A>1</A></Other>");
            var simulator = new SimulatorDataHelper(this.log);

            // The file is correctly signed, so the null and false come from the type name alone.
            Assert.Null(simulator.GetXmlContent(this.folder + Path.DirectorySeparatorChar, "Other"));
            Assert.False(simulator.GetContent("Other"));
        }

        [Fact]
        public void SoftwareSimulatorMapsVerifiedElementsToTrueOrFalse()
        {
            this.WriteSigned("Software", "<Software><PreInstalled><AppA>1</AppA><AppB>0</AppB><AppC></AppC></PreInstalled><IsInstalled><AppA>0</AppA><AppB>1</AppB></IsInstalled></Software>");
            var software = new SoftwareSimulator(this.log, new WindowsStorageUtility(), new SimulatorDataHelper(this.log));

            var preInstalled = software.ParseXmlSoftwarePreInstalled();
            var curInstalled = software.ParseXmlSoftwareCurInstalled();

            Assert.Equal(new[] { "AppA", "AppB" }, preInstalled.Keys);
            // "1" maps to True, "0" to False, and the empty AppC is left out.
            Assert.Equal(("True", "False"), (preInstalled["AppA"], preInstalled["AppB"]));
            Assert.Equal(("False", "True"), (curInstalled["AppA"], curInstalled["AppB"]));
        }

        [Fact]
        public void SoftwareSimulatorDeletesATamperedFile()
        {
            var software = new SoftwareSimulator(this.log, new WindowsStorageUtility(), new SimulatorDataHelper(this.log));
            // Each method gets its own freshly written file, since a failed verification deletes
            // it; turning >1< into >0< alters AppA after signing.
            foreach (var parse in new Func<object>[] { software.ParseXmlSoftwarePreInstalled, software.ParseXmlSoftwareCurInstalled })
            {
                var path = this.WriteSigned("Software", "<Software><IsInstalled><AppA>1</AppA></IsInstalled></Software>");
                File.WriteAllText(path, File.ReadAllText(path).Replace(">1<", ">0<"));

                Assert.Null(parse());
                Assert.False(File.Exists(path));
            }
        }

        /// <summary>
        /// Signs the document's OuterXml, as VerifyXmlFile rebuilds it, and writes it with its
        /// declaration and Signature element.
        /// </summary>
        private string WriteSigned(string type, string body)
        {
            var document = new XmlDocument();
            document.LoadXml(body);
            var signature = document.CreateElement("Signature");
            // The signature covers the trimmed OuterXml before the Signature element is appended,
            // as UTF-8 bytes with SHA-256 and PKCS#1 padding.
            signature.InnerText = Convert.ToBase64String(SigningKey.SignData(Encoding.UTF8.GetBytes(document.OuterXml.Trim()), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            document.DocumentElement.AppendChild(signature);
            var path = Path.Combine(this.folder, type + ".xml");
            // The declaration is prepended only in the file, outside the signed text.
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + document.OuterXml);
            return path;
        }
    }
}
