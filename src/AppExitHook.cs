namespace Ellemex.Framework.Wpf.UI
{
    using Ellemex.Framework.Toolkit;

    /// <summary>
    /// Exit hook for Wpf.UI
    /// </summary>
    internal class AppExitHook
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppExitHook"/> class.
        /// </summary>
        public AppExitHook()
        {
            Logger.Debug("Entered exit hook for Wpf.UI");

            // The monitor exists only if system preference events were enabled at startup.
            if (null != GlobalObjects.HighContrastModeRecognition)
            {
                Logger.Debug("HighContrastModeRecognition handler exists, disposing");
                GlobalObjects.HighContrastModeRecognition.Dispose();
                // Cleared so a second exit hook does not dispose it twice.
                GlobalObjects.HighContrastModeRecognition = null;
            }
            else
            {
                Logger.Debug("HighContrastModeRecognition handler does not exist");
            }

            Logger.Debug("Exited exit hook for Wpf.UI");
        }
    }
}
