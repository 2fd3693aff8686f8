namespace Fusion.Standard.Utilities
{
  using System.Net.Http;
  using System.Threading.Tasks;

  /// <summary>
  ///  interface for HttpResponseHelper
  /// </summary>
  public interface IHTTPResponseHelper
  {
    /// <summary>
    /// This method returns the http async response
    /// </summary>
    /// <param name="torritixSupportUri">support url</param>
    Task<HttpResponseMessage> GetResponseAsync(string torritixSupportUri);
  }
}
