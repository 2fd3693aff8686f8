/*
 * Passes fileName to the base logger; the default empty name resolves to fusn.log there.
 */
namespace Fusion.Shared.Standard.LogManager
{
    public class SerilogManager : BaseSeriLogManager, ISerilogManager
    {
        public SerilogManager(string fileName = "") : base(fileName)
        {
        }

    }
}
