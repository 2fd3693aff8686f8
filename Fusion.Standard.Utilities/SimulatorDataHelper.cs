/*
 * Loads simulator data from XML files named SysInfo, Warranty, Settings, Software and Support,
 * kept in a Simulator folder under the app's local data folder. Each file becomes a flat
 * name-to-text dictionary. A caller reads one file through its accessor, which resets the matching
 * field and runs GetContent; GetContent checks the folder and routes to GetXmlContent.
 * GetXmlContent loads the file, strips the XML declaration and has VerifyXmlFile check an RSA
 * SHA-256 signature, held in a Signature element, against a certificate in the package. A file
 * that fails the check is deleted; valid content is flattened by GetXElement and logged entry by
 * entry by RecordLogInfo.
 */
using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using Windows.ApplicationModel;
using Windows.Security.Cryptography;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Reads the simulator XML files of the local folder, each only when its signature verifies.
    /// </summary>
    public class SimulatorDataHelper : ISimulatorDataHelper
    {
        #region Fields
        /// <summary>
        /// This field is static, so all instances share it. VerifyXmlFile overwrites it only when a
        /// document has a Signature element; otherwise the value already held is what the data is
        /// verified against.
        /// </summary>
        private static string signature = string.Empty;
        private const string SYSINFOFILENAME = "SysInfo";
        private const string WARRANTYFILENAME = "Warranty";
        private const string SETTINGSFILENAME = "Settings";
        private const string SOFTWAREFILENAME = "Software";
        private const string SUPPORTFILENAME = "Support";
        /// <summary>
        /// Each of the five dictionaries is set to a new empty dictionary by its accessor and then
        /// reassigned inside GetContent. The accessor returns whatever the field holds afterwards.
        /// </summary>
        private Dictionary<string, string> sysInfoDic;
        private Dictionary<string, string> warrantyDic;
        private Dictionary<string, string> settingsDic;
        private Dictionary<string, string> softwareDic;
        private Dictionary<string, string> supportDic;
        /// <summary>
        /// The value ends with a separator because GetXmlContent appends the file name by plain
        /// string concatenation.
        /// </summary>
        private static readonly string SIMULATORFOLDER = "Simulator" + System.IO.Path.DirectorySeparatorChar;
        private string className = typeof(SimulatorDataHelper).Name;
        private const string SignatureElementName = "Signature";
        private readonly ISerilogManager serilogManager;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SimulatorDataHelper" /> class.
        /// </summary>
        /// <param name="serilogManager">The serilogManager</param>
        public SimulatorDataHelper(ISerilogManager serilogManager)
        {
            this.serilogManager = serilogManager;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Get Simulator SysInfo Dictionary.
        /// </summary>
        /// <returns>Dictionary</returns>
        public Dictionary<string, string> SysInfoDic()
        {
            // The caller gets an empty dictionary when the Simulator folder is missing. It gets
            // null when the file is absent, fails verification or cannot be read, and the parsed
            // entries otherwise. The other four accessors behave the same way.
            sysInfoDic = new Dictionary<string, string>();

            GetContent(SYSINFOFILENAME);

            return sysInfoDic;
        }

        /// <summary>
        /// Get Simulator Warranty Dictionary.
        /// </summary>
        /// <returns>Dictionary</returns>
        public Dictionary<string, string> WarrantyDic()
        {
            // An empty Warranty result is additionally logged at debug level in GetContent, but it
            // still counts as data found.
            warrantyDic = new Dictionary<string, string>();

            GetContent(WARRANTYFILENAME);

            return warrantyDic;
        }

        /// <summary>
        /// Get Simulator Settings Dictionary.
        /// </summary>
        /// <returns>The<see cref="Dictionary"/></returns>
        public Dictionary<string, string> SettingsDic()
        {
            settingsDic = new Dictionary<string, string>();

            GetContent(SETTINGSFILENAME);

            return settingsDic;
        }

        /// <summary>
        /// Gets the SoftwareDic.
        /// </summary>
        public Dictionary<string, string> SoftwareDic
        {
            // Although this is a property, every read reloads and re-verifies the file, and may
            // delete it.
            get
            {
                softwareDic = new Dictionary<string, string>();

                GetContent(SOFTWAREFILENAME);

                return softwareDic;
            }
        }

        /// <summary>
        /// Gets the SupportDic.
        /// </summary>
        public Dictionary<string, string> SupportDic
        {
            get
            {
                // Like SoftwareDic, each read repeats the full load, verification and possible
                // deletion of Support.xml.
                supportDic = new Dictionary<string, string>();

                GetContent(SUPPORTFILENAME);

                return supportDic;
            }
        }

        /// <summary>
        /// FindSignatureKey for Simulate XML SHA256 code for Signature element
        /// </summary>
        /// <param name="xmlDoc">The XMLDoc</param>
        /// <returns>The <see cref="XmlElement"/></returns>
        private XmlElement FindSignatureKey(XmlDocument xmlDoc)
        {
            XmlElement appXmlElement = null;

            // Only direct children of the root are searched, and the first element named Signature
            // wins. A Signature nested deeper is not found, and the method returns null.
            for (int i = 0; i < xmlDoc.DocumentElement.ChildNodes.Count; i++)
            {
                XmlNode xmlNode = xmlDoc.DocumentElement.ChildNodes[i];

                if (xmlNode.Name == SignatureElementName)
                {
                    appXmlElement = (XmlElement)xmlNode;

                    break;
                }
            }

            return appXmlElement;
        }

        /// <summary>
        /// VerifyXmlFile for check SHA256 signature
        /// </summary>
        /// <param name="xdoc">The xdoc</param>
        /// <returns>The <see cref="bool"/></returns>
        public bool VerifyXmlFile(XmlDocument xdoc)
        {
            try
            {
                // The Signature element is removed from the caller's own document. GetXmlContent
                // relies on this to keep the signature out of the parsed dictionary.
                XmlElement xmlElement = FindSignatureKey(xdoc);

                if (xmlElement != null)
                {
                    signature = xmlElement.InnerText;

                    xmlElement.RemoveAll();

                    xdoc.DocumentElement.RemoveChild(xmlElement);
                }

                // The public key is read from Certificate/mdcfg.cer in the package install folder.
                // A missing or unreadable certificate throws, and the catches below turn that into
                // false.
                RSA rsa = new X509Certificate2(System.IO.Path.Combine(Package.Current.InstalledLocation.Path, "Certificate", "mdcfg.cer")).GetRSAPublicKey();

                // The signed bytes are the UTF-8 form of the document as serialized after the
                // declaration and Signature element are gone, trimmed at both ends. The signer
                // must have hashed exactly this serialization.
                byte[] bytData = Encoding.UTF8.GetBytes(xdoc.OuterXml.Trim());

                // The signature text is Base64. An invalid string throws, and one of the catches
                // below turns that into false.
                var buffer = CryptographicBuffer.DecodeFromBase64String(signature);

                // The WinRT buffer is copied into a managed byte array of the same length so the
                // .NET RSA API can use it.
                DataReader dataReader = DataReader.FromBuffer(buffer);

                byte[] bSign = new byte[buffer.Length];

                dataReader.ReadBytes(bSign);


                // This verifies RSA with PKCS#1 v1.5 padding over a SHA-256 hash. Altered content,
                // a wrong key or an altered signature returns false rather than throwing.
                return rsa.VerifyData(bytData, bSign, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
            catch (ArgumentNullException ex)
            {
                this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                return false;
            }
            catch (EncoderFallbackException ex)
            {
                this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                return false;
            }
            catch (ArgumentException ex)
            {
                this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                return false;
            }
            catch (CryptographicException ex)
            {
                this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                return false;
            }
            catch (InvalidOperationException ex)
            {
                this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                return false;
            }
            catch (Exception ex)
            {
                // Any exception type not listed above is logged with its inner exception and stack
                // trace, and also gives false.
                this.serilogManager.Exception(this.className, ex.Message);
                this.serilogManager.Debug(this.className, "Inner Exception - {0} \n Stack Trace -{1}", ex.InnerException, ex.StackTrace);
                return false;
            }
        }
        

        /// <summary>
        /// Get SimulatorFile Value according to file key.
        /// </summary>
        /// <param name="fileDic">A Dictionary of File  </param>
        /// <param name="dicKey">dicKey</param>
        /// <returns>The<see cref="string"/></returns>
        public string GetDicValue(Dictionary<string, string> fileDic, string dicKey)
        {
            string dicValue = string.Empty;

            try
            {
                // An empty string is returned when the key is null or empty, or when the
                // dictionary is null or empty. If the dictionary is present but lacks the key,
                // TryGetValue sets the out value to null, so the result is null, not empty.
                if (!string.IsNullOrEmpty(dicKey) && fileDic != null && fileDic.Count > 0)
                {
                    fileDic.TryGetValue(dicKey, out dicValue);
                }
            }
            catch (ArgumentNullException ex)
            {
                this.serilogManager.Error(this.className, ex.Message);

                return dicValue;
            }
            catch (Exception ex)
            {
                this.serilogManager.Error(this.className, ex.Message);

                return dicValue;
            }

            return dicValue;
        }

        /// <summary>
        /// GetXmlContent to get XML file content by file type.
        /// </summary>
        /// <param name="folderPath">folderPath</param>
        /// <param name="xmlType">xmlType</param>
        /// <returns>Dictionary</returns>
        public Dictionary<string, string> GetXmlContent(string folderPath, string xmlType)
        {
            // xmlType must match one of the five names, ignoring case. Anything else returns null
            // without touching the disk.
            if (!string.IsNullOrEmpty(folderPath) && !string.IsNullOrEmpty(xmlType))
            {
                if (string.Equals(xmlType, SYSINFOFILENAME, StringComparison.OrdinalIgnoreCase) ||
                  string.Equals(xmlType, WARRANTYFILENAME, StringComparison.OrdinalIgnoreCase) ||
                  string.Equals(xmlType, SETTINGSFILENAME, StringComparison.OrdinalIgnoreCase) ||
                  string.Equals(xmlType, SOFTWAREFILENAME, StringComparison.OrdinalIgnoreCase) ||
                  string.Equals(xmlType, SUPPORTFILENAME, StringComparison.OrdinalIgnoreCase))
                {
                    // xmlType is used as passed, so "sysinfo" builds sysinfo.xml. folderPath must
                    // already end with a separator, as the one from GetContent does.
                    var fileName = folderPath + xmlType + ".xml";

                    try
                    {
                        if (System.IO.File.Exists(fileName))
                        {
                            // With a null XmlResolver, no external DTD or entity is fetched while
                            // loading.
                            var xdoc = new XmlDocument { XmlResolver = null };

                            xdoc.Load(fileName);

                            // This is the same root object that VerifyXmlFile later edits, so
                            // GetXElement receives it without the Signature element.
                            XmlNode node = xdoc.DocumentElement;

                            var xDeclaration = xdoc.FirstChild;

                            // The declaration is removed so it is not part of the OuterXml that
                            // VerifyXmlFile hashes.
                            if (xdoc.FirstChild.NodeType == XmlNodeType.XmlDeclaration)
                            {
                                xdoc.RemoveChild(xDeclaration);
                            }

                            if (VerifyXmlFile(xdoc))
                            {
                                this.serilogManager.Info(className, "{0} - Simulator XML is Valid File.", false, xmlType);

                                return GetXElement(node);
                            }
                            else
                            {
                                this.serilogManager.Info(className, "{0} - Simulator XML is tampered / Invalid File.", false, xmlType);

                                // A rejected file is deleted, so later reads find no file and
                                // return null.
                                System.IO.File.Delete(fileName);

                                return null;
                            }
                        }
                    }
                    catch (ArgumentNullException ex)
                    {
                        // This and the other specific catches only log; control then reaches the
                        // final return null, the same result as the general catch.
                        this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                    }
                    catch (ArgumentException ex)
                    {
                        this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                    }
                    catch (System.IO.PathTooLongException ex)
                    {
                        this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                    }
                    catch (System.IO.DirectoryNotFoundException ex)
                    {
                        this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                    }
                    catch (System.IO.IOException ex)
                    {
                        this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                    }
                    catch (System.NotSupportedException ex)
                    {
                        this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                    }
                    catch (System.Security.SecurityException ex)
                    {
                        this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                    }
                    catch (InvalidOperationException ex)
                    {
                        this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                    }
                    catch (XmlException ex)
                    {
                        this.serilogManager.Error(this.className, $"{ex} - {ex.Message}");
                    }
                    catch (Exception ex)
                    {
                        this.serilogManager.Error(this.className, ex.Message);

                        return null;
                    }
                }
            }

            // This is reached for an unknown type, a missing file or any caught exception.
            return null;
        }

        /// <summary>
        /// GetXElement to prase XMLElement to PCData
        /// </summary>
        /// <param name="rootNode">The rootNode</param>
        /// <returns>The <see cref="System.Collections.Generic.Dictionary{string, string}"/></returns>
        public Dictionary<string, string> GetXElement(XmlNode rootNode)
        {
            Dictionary<string, string> xmlData = new Dictionary<string, string>();

            try
            {
                foreach (XmlNode node in rootNode.ChildNodes)
                {
                    // A child with more than one child node is recursed into and its pairs merged
                    // in. Any other child, including one with a single child element, is stored
                    // under its own name with its full InnerText. Example:
                    // <Root><Model>X</Model><Cpu><Name>i7</Name><Cores>8</Cores></Cpu></Root>
                    // gives Model=X, Name=i7 and Cores=8.
                    if (node.ChildNodes.Count > 1)
                    {
                        // The merge rebuilds the dictionary, so ToDictionary throws
                        // ArgumentException when a nested name is already present; the catch then
                        // makes this whole level return null. A null from the recursion likewise
                        // makes Concat throw, and this level returns null too.
                        xmlData = xmlData.Concat(GetXElement(node)).ToDictionary(x => x.Key, y => y.Value);
                    }
                    else if (!xmlData.ContainsKey(node.Name))
                    {
                        // Among siblings merged at the same level, the first occurrence of a name
                        // is kept and later ones are skipped.
                        xmlData.Add(node.Name, node.InnerText);
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                this.serilogManager.Error(this.className, ex.Message);

                return null;
            }
            catch (ArgumentException ex)
            {
                this.serilogManager.Error(this.className, ex.Message);

                return null;
            }
            catch (Exception ex)
            {
                this.serilogManager.Error(this.className, ex.Message);

                return null;
            }

            return xmlData;
        }

        /// <summary>
        /// Reads XML File Data and Initializes
        /// </summary>
        /// <param name="xmlType">xmlType</param>        
        /// <returns>The<see cref="bool"/></returns>
        public bool GetContent(string xmlType)
        {
            // Path.Combine keeps the trailing separator of SIMULATORFOLDER, so the result ends
            // with one, as GetXmlContent requires.
            string folderPath = System.IO.Path.Combine(ApplicationData.Current.LocalFolder.Path, SIMULATORFOLDER);

            bool isDataExists = false;

            if (!string.IsNullOrEmpty(xmlType))
            {
                try
                {
                    // Without the Simulator folder nothing is assigned. The accessor's empty
                    // dictionary stays in place, and false is returned.
                    if (System.IO.Directory.Exists(folderPath))
                    {
                        if (string.Equals(xmlType, SYSINFOFILENAME, StringComparison.OrdinalIgnoreCase))
                        {
                            // Each branch assigns the field straight from GetXmlContent, so a null
                            // result replaces the empty dictionary the accessor set.
                            sysInfoDic = GetXmlContent(folderPath, xmlType);

                            if (sysInfoDic != null)
                            {
                                RecordLogInfo(xmlType, sysInfoDic);

                                // True means a dictionary came back, even an empty one.
                                isDataExists = true;
                            }
                        }
                        else if (string.Equals(xmlType, WARRANTYFILENAME, StringComparison.OrdinalIgnoreCase))
                        {
                            warrantyDic = GetXmlContent(folderPath, xmlType);

                            if (warrantyDic != null)
                            {
                                if (warrantyDic.Count == 0)
                                {
                                    this.serilogManager.Debug(this.className, $"{warrantyDic} The simulated warranty date is empty or null.");

                                }

                                RecordLogInfo(xmlType, warrantyDic);

                                isDataExists = true;
                            }
                        }
                        else if (string.Equals(xmlType, SETTINGSFILENAME, StringComparison.OrdinalIgnoreCase))
                        {
                            settingsDic = GetXmlContent(folderPath, xmlType);

                            if (settingsDic != null)
                            {
                                RecordLogInfo(xmlType, settingsDic);

                                isDataExists = true;
                            }
                        }
                        else if (string.Equals(xmlType, SOFTWAREFILENAME, StringComparison.OrdinalIgnoreCase))
                        {
                            softwareDic = GetXmlContent(folderPath, xmlType);

                            if (softwareDic != null)
                            {
                                RecordLogInfo(xmlType, softwareDic);

                                isDataExists = true;
                            }
                        }
                        else if (string.Equals(xmlType, SUPPORTFILENAME, StringComparison.OrdinalIgnoreCase))
                        {
                            supportDic = GetXmlContent(folderPath, xmlType);

                            if (supportDic != null)
                            {
                                RecordLogInfo(xmlType, supportDic);

                                isDataExists = true;
                            }
                        }
                    }
                }
                catch (FormatException ex)
                {
                    // The catches log and return the flag as it stood when the exception was
                    // thrown.
                    this.serilogManager.Error(this.className, ex.Message);

                    return isDataExists;
                }
                catch (ArgumentException ex)
                {
                    this.serilogManager.Error(this.className, ex.Message);

                    return isDataExists;
                }
                catch (Exception ex)
                {
                    this.serilogManager.Error(this.className, ex.Message);

                    return isDataExists;
                }
            }
            else
            {
                isDataExists = false;
            }

            return isDataExists;
        }

        /// <summary>
        /// Enable Log with key and value from dictionary according to the input file type value.
        /// </summary>
        /// <param name="xmlType">xmlType</param>
        /// <param name="fileDic">fileDic</param>
        public void RecordLogInfo(string xmlType, Dictionary<string, string> fileDic)
        {
            try
            {
                // Nothing is logged for a null or empty dictionary. Otherwise the file name is
                // logged once, then each entry in key order.
                if (!string.IsNullOrEmpty(xmlType) && fileDic != null && fileDic.Count > 0)
                {
                    this.serilogManager.Info(className, "Detected " + xmlType + ".xml");

                    foreach (KeyValuePair<string, string> fileDicItem in fileDic.OrderBy(pair => pair.Key))
                    {
                        this.serilogManager.Info(className, "Simulating " + fileDicItem.Key + ":" + fileDicItem.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                this.serilogManager.Error(this.className, ex.Message);
            }
        }
        #endregion
    }
}
