namespace Fusion.Standard.Utilities
{
  using System.Collections.Generic;

  /// <summary>
  /// The simulator service class, parse system hardware info, software info and device setting with xml 
  /// </summary>
  public interface ISoftwareSimulator
  {
    /// <summary>
    /// Parses the pre-installed software xml
    /// </summary>
    Dictionary<string, string> ParseXmlSoftwarePreInstalled();

    /// <summary>
    /// Parses the current installed software xml
    /// </summary>
    Dictionary<string, string> ParseXmlSoftwareCurInstalled();
  }
}
