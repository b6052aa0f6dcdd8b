using System;

using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.Settings
{
    internal static class Program
    {
        /// <summary>
        /// The engine starts the setup program with the bundle's command line; the exit code is the setup's
        /// result.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            return new Engine(new EvdaDorBootstrapper(), args).Run();
        }
    }
}
