namespace Ellemex.Framework.Wpf.UI
{
    /// <summary>
    /// Some global objects which Elterix.Wpf.UI.dll
    /// keeps alive.
    /// </summary>
    internal static class GlobalObjects
    {
        /// <summary>
        /// Gets or sets the high-contrast-mode-recognition.
        /// </summary>
        internal static SystemPrefsChange HighContrastModeRecognition { get; set; }
    }
}
