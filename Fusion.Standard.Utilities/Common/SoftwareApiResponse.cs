namespace Fusion.Standard.Common
{
    /// <summary>
    /// The software response data held by SoftwareInfoProvider.
    /// </summary>
    public class SoftwareApiResponse
    {
    }
}
