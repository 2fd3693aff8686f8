namespace Fusion.Shared.Standard.LogManager
{
    /// <summary>
    /// The log manager the other classes take; it is IBaseSeriLogManager under its callers' name.
    /// </summary>
    public interface ISerilogManager : IBaseSeriLogManager
    {
    }
}
