/*
 * Forwards setup log messages to the bootstrapper engine at verbose level, prefixed with the
 * caller in brackets, e.g. "[Load] text"; a null caller gives "[] text".
 */
using System;

using Brarebex.EvdaDor.Setup.UI.Settings;

using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.Settings
{
    public class Logger : ILogger
    {
        private readonly IEngine _Engine;

        public Logger(IEngine engine)
        {
            _Engine = engine ?? throw new ArgumentNullException(nameof(engine));
        }

        public void Log(string message, string caller = null)
        {
            _Engine.Log(LogLevel.Verbose, $"[{caller}] {message}");
        }
    }
}
