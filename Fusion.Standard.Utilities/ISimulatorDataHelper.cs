namespace Fusion.Standard.Utilities
{
  using System.Collections.Generic;
  using System.Xml;

  /// <summary>
  /// Provides the methods for operating simulator data files
  /// </summary>
  public interface ISimulatorDataHelper
  {
    /// <summary>
    /// Gets the system information simulator data
    /// </summary>
    Dictionary<string, string> SysInfoDic();

    /// <summary>
    /// Gets the warranty simulator data
    /// </summary>
    Dictionary<string, string> WarrantyDic();

    /// <summary>
    /// Gets the settings simulator data
    /// </summary>
    Dictionary<string, string> SettingsDic();

    /// <summary>
    /// Validates the xml file
    /// </summary>
    bool VerifyXmlFile(XmlDocument xdoc);

    /// <summary>
    /// Gets the specified key's value from the Dictionary
    /// </summary>
    string GetDicValue(Dictionary<string, string> fileDic, string dicKey);

    /// <summary>
    /// Gets xml content
    /// </summary>
    /// <param name="folderPath">folder location</param>
    /// <param name="xmlType">xml file name</param>
    Dictionary<string, string> GetXmlContent(string folderPath, string xmlType);

    /// <summary>
    /// Prases the current xml file to dictionary
    /// </summary>
    Dictionary<string, string> GetXElement(XmlNode rootNode);

    /// <summary>
    ///  Sets the parsed xml to simulatorData
    /// </summary>
    bool GetContent(string xmlType);

    /// <summary>
    /// Logs the xml file operation
    /// </summary>
    void RecordLogInfo(string xmlType, Dictionary<string, string> fileDic);
  }
}
