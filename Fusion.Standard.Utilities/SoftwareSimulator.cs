/*
 * Reads Software.xml from the Simulator subfolder of the storage utility's local folder and
 * returns two views of it: the children of PreInstalled elements, and the children of IsInstalled
 * elements. Each view maps an element name to "True" or "False". Both methods load the file with
 * LINQ to XML and copy it into an XmlDocument so the simulator data helper can check its
 * signature. They delete the file when the check fails, and otherwise collect values from the
 * XDocument. A missing or rejected file yields null.
 */
using Fusion.Shared.Standard.LogManager;
using Fusion.Shared.Standard.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq; // the Linq to XML API

namespace Fusion.Standard.Utilities
{
    /// <summary>
    /// Defines the <see cref="SoftwareSimulator" />
    /// </summary>
    public class SoftwareSimulator : ISoftwareSimulator
    {
        #region Fields
        /// <summary>
        /// Defines the log
        /// </summary>
        private ISerilogManager log;

        /// <summary>
        /// Defines the windowsStorageUtility
        /// </summary>
        private IWindowsStorageUtility windowsStorageUtility;

        /// <summary>
        /// Defines the className
        /// </summary>
        private readonly string className = typeof(SoftwareSimulator).Name;

        /// <summary>
        /// Defines the simulatorDataHelper
        /// </summary>
        private readonly ISimulatorDataHelper simulatorDataHelper;
        #endregion

        #region Constructor
        public SoftwareSimulator(ISerilogManager log, IWindowsStorageUtility windowsStorageUtility, ISimulatorDataHelper simulatorDataHelper)
        {
            this.log = log;
            this.windowsStorageUtility = windowsStorageUtility;
            this.simulatorDataHelper = simulatorDataHelper;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses <see cref="the XML Software" />PreInstalled.
        /// </summary>
        /// <returns><see cref="A Dictionary" /> of <see cref="PreInstalled SupportOption" />.</returns>
        public Dictionary<string, string> ParseXmlSoftwarePreInstalled()
        {
            Dictionary<string, string> dicSoftwarePreInstalled = new Dictionary<string, string>();

            string filePath = Path.Combine(this.windowsStorageUtility.LocalFolderPath, "Simulator", "Software.xml");

            if (File.Exists(filePath))
            {
                this.log.Info(this.className, "Detected Software.xml");

                // XDocument.Load is outside any try, so a malformed file throws to the caller
                // instead of returning null.
                XDocument document = XDocument.Load(filePath);

                // The XmlDocument copy exists only for VerifyXmlFile, which strips the Signature
                // element from it. The XDocument queried below still holds that element, which
                // matters only if it sits inside PreInstalled.
                XmlDocument doc = new XmlDocument();

                using (var reader = document.CreateReader())
                {
                    doc.Load(reader);
                }

                if (this.simulatorDataHelper.VerifyXmlFile(doc))
                {
                    this.log.Info(this.className, "Software - Simulator XML is Valid File.");

                    // This matches every PreInstalled element below any Software element. The root
                    // counts, since XDocument.Descendants starts below the document node.
                    var softwareList =
                    from software in
                        document.Descendants("Software").Descendants("PreInstalled")
                    select software;

                    foreach (var item in softwareList)
                    {
                        foreach (var result in item.Elements())
                        {
                            try
                            {
                                // Elements with empty text are skipped. Value concatenates all
                                // nested text, so a child with sub-elements is judged by that
                                // combined text.
                                if (!string.IsNullOrEmpty(result.Value))
                                {
                                    // Only the exact text "1" maps to "True"; "0", "true" or " 1"
                                    // all map to "False". A repeated element name makes Add throw
                                    // ArgumentException, which is logged below while the first
                                    // value stays.
                                    dicSoftwarePreInstalled.Add(result.Name.ToString(), result.Value == "1" ? bool.TrueString : bool.FalseString);
                                }
                            }
                            catch (ArgumentNullException ex)
                            {
                                this.log.Error(this.className, "ArgumentNullException" + ex.Message);
                            }
                            catch (ArgumentException ex)
                            {
                                this.log.Error(this.className, "ArgumentException" + ex.Message);
                            }
                            catch (Exception ex)
                            {
                                this.log.Error(this.className, ex.Message);
                            }
                        }
                    }
                }
                else
                {
                    this.log.Info(this.className, "Software - Simulator XML is tampered / Invalid File.");

                    // The rejected file is deleted, so later calls take the not-found path and log
                    // the file's absence.
                    File.Delete(filePath);

                    return null;
                }

                return dicSoftwarePreInstalled;
            }

            // This is reached only when the file is missing. A valid file with no matching
            // elements returns an empty dictionary instead of null.
            this.log.Debug(this.className, "Simulator File Not Exists in the Path");

            return null;
        }

        /// <summary>
        /// Parses <see cref="the XML Software" />CurInstalled
        /// </summary>
        /// <returns><see cref="A Dictionary" /> of <see cref="CurInstalled SupportOption" />.</returns>
        public Dictionary<string, string> ParseXmlSoftwareCurInstalled()
        {
            // The steps are the same as in ParseXmlSoftwarePreInstalled, reading IsInstalled
            // elements instead. Each call loads and verifies the file afresh.
            Dictionary<string, string> dicSoftwareCurInstalled = new Dictionary<string, string>();

            string filePath = Path.Combine(this.windowsStorageUtility.LocalFolderPath, "Simulator", "Software.xml");

            if (File.Exists(filePath))
            {
                this.log.Info(this.className, "Detected Software.xml");

                XDocument document = XDocument.Load(filePath);

                XmlDocument doc = new XmlDocument();

                using (var reader = document.CreateReader())
                {
                    doc.Load(reader);
                }

                if (this.simulatorDataHelper.VerifyXmlFile(doc))
                {
                    this.log.Info(this.className, "Software - Simulator XML is Valid File.");

                    // This collects the children of IsInstalled elements, so one name can appear
                    // in both this result and the PreInstalled one.
                    var softwareList =

                    from software in
                        document.Descendants("Software").Descendants("IsInstalled")
                    select software;

                    foreach (var item in softwareList)
                    {
                        foreach (var result in item.Elements())
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(result.Value))
                                {
                                    // The same rule applies as in the PreInstalled parse: exactly
                                    // "1" gives "True", and for a repeated name the first value is
                                    // kept.
                                    dicSoftwareCurInstalled.Add(result.Name.ToString(), result.Value == "1" ? bool.TrueString : bool.FalseString);
                                }
                            }
                            catch (ArgumentNullException ex)
                            {
                                this.log.Error(this.className, "ArgumentNullException" + ex.Message);
                            }
                            catch (ArgumentException ex)
                            {
                                this.log.Error(this.className, "ArgumentException" + ex.Message);
                            }
                            catch (Exception ex)
                            {
                                this.log.Error(this.className, ex.Message);
                            }
                        }
                    }
                }
                else
                {
                    this.log.Info(this.className, "Software - Simulator XML is tampered / Invalid File.");

                    // A failed check deletes the file here as well, so either parse method can
                    // remove it.
                    File.Delete(filePath);

                    return null;
                }

                return dicSoftwareCurInstalled;
            }

            this.log.Debug(this.className, "Simulator File Not Exists in the Path");

            return null;
        } 
        #endregion
    } 
}
