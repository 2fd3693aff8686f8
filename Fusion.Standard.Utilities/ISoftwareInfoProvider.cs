namespace Fusion.Standard.Utilities
{
  using Fusion.Standard.Common;

  /// <summary>
  /// Software information sorce data information
  /// </summary>
  public interface  ISoftwareInfoProvider
  {
    /// <summary>
    ///  This identifies the software API source response data.
    /// </summary>
    SoftwareApiResponse SoftwareResponseData { get; set; }
  }
}
