namespace Fusion.Standard.Utilities
{
  using System.Collections.Generic;

  /// <summary>
  /// This interface is used to  process setting simulator
  /// </summary>
  public interface ISettingSimulator
  {
    /// <summary>
    /// Pre installed setting file parsing
    /// </summary>
    Dictionary<string, string> ParseXmlSettingPreInstalled();

    /// <summary>
    /// Current installed setting xml file parsing
    /// </summary>
    Dictionary<string, string> ParseXmlSettingCurInstalled();
  }
}
