namespace Fusion.Standard.Utilities
{
  using Fusion.Shared.Standard.Contracts;

  /// <summary>
  /// It has IDM Config Utility interface
  /// </summary>
  public interface IIDMConfigUtility
  {
    /// <summary>
    /// Get the registration config
    /// </summary>
    IDMConfigContract GetRegistrationConfig();
  }
}
