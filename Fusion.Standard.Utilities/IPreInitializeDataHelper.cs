namespace Fusion.Standard.Utilities
{
  using System.Threading.Tasks;

  /// <summary>
  /// The IPreInitializeDataHelper has the methods use to read pre initialized data
  /// </summary>
  public interface IPreInitializeDataHelper
  {
    /// <summary>
    /// Determines if the application is running in Retail Mode 
    /// </summary>
    Task GetIsRetailStatusAsync();

    /// <summary>
    /// Returns whether the app is in retail mode
    /// </summary>
    bool GetRetailResult();
  }
}
