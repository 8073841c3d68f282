namespace CYRINO.Health.Core.Modules.Programs
{
    using MvvmCross.Platform;

    /// <summary>
    /// Class to initialize the ProgramSetup
    /// </summary>
    public class Setup
    {
        /// <summary>
        /// Inits this instance.
        /// </summary>
        public static void Init()
        {
            // Each resolve of IProgramDownloadManager creates a new ProgramDownloadManager,
            // because RegisterType does not register a singleton.
            Mvx.RegisterType<IProgramDownloadManager, ProgramDownloadManager>();
        }
    }
}
