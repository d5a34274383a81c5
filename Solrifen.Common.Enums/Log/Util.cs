using NLog;

namespace Solrifen.Log
{
    /// <summary>
    /// The one logger of all parts; its targets are set in NLog.config.
    /// </summary>
    public static class Util
    {
        public static Logger log = LogManager.GetLogger("Solrifen");
    }
}
