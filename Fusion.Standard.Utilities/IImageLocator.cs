namespace Fusion.Standard.Utilities
{
  /// <summary>
  /// The Image Locator is used to support localized images
  /// </summary>
  public interface IImageLocator
  {
    /// <summary>
    /// The Image Locator gets the image source path.
    /// </summary>
    /// <param name="basePathValue">file source base path</param>
    /// <param name="path">file name</param>
    string GetImagePath(string basePathValue, string path);
  }
}
