// Stand-in for the host framework's controls: only the members that Elterix.Wpf.UI uses.
namespace Ellemex.Framework.UXLibrary.Controls
{
    using System.Windows;

    /// <summary>
    /// A tool window.
    /// </summary>
    public class ToolWindow : Window
    {
    }
}

namespace Ellemex.Framework.UXLibrary.Helper
{
    using System.Windows.Controls;

    /// <summary>
    /// A text element.
    /// </summary>
    public class NamedFormatHelper : TextBlock
    {
    }
}

namespace Ellemex.Framework.UXLibrary.Skins
{
    using Ellemex.Framework.Toolkit;

    /// <summary>
    /// The skinning engine, which here only logs what it is told.
    /// </summary>
    public static class Skinning
    {
        /// <summary>
        /// Tells the skinning engine the high contrast state.
        /// </summary>
        /// <param name="highContrastEnabled">If high contrast mode is enabled.</param>
        public static void HighContrastChanged(bool highContrastEnabled)
        {
            Logger.Debug("High contrast changed", highContrastEnabled);
        }

        /// <summary>
        /// Tells the skinning engine that the system colours changed.
        /// </summary>
        public static void SystemColorsChanged()
        {
            Logger.Debug("System colors changed");
        }
    }
}
