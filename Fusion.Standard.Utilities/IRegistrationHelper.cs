namespace Fusion.Standard.Utilities
{
  using System;

  /// <summary>
  /// This interface is used to IDM event and handler the DOM call.
  /// </summary>
  public interface IRegistrationHelper
  {
    /// <summary>
    /// The IDM registration loaded event handler 
    /// </summary>
    event Action RegistrationDOMLoaded;

    /// <summary>
    /// IDM registration DOM content loaded method
    /// </summary>
    void DomContentLoaded();
  }
}
