/*
 * Logging contract with debug, error, exception and info levels, each tagged with a class name.
 */
namespace Fusion.Shared.Standard.LogManager
{
    public interface IBaseSeriLogManager
    {
        void Debug(string classname, string format, params object[] args);

        void Error(string classname, string format, params object[] args);

        void Exception(string classname, string format, params object[] args);

        /// <summary>
        /// Because segregate comes before the params array, a caller passing format arguments
        /// positionally must give segregate first.
        /// </summary>
        void Info(string classname, string format, bool segregate = false, params object[] args);
    }
}
