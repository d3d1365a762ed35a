namespace Ellemex.Framework.Wpf.UI
{
    using System;
    using System.Windows;
    using Microsoft.Win32;
    using Ellemex.Framework.Toolkit;
    using Ellemex.Framework.UXLibrary.Skins;

    /// <summary>
    /// SystemPrefsChange - Listen to and report events pertaining
    /// to the systems display settings.
    /// </summary>
    internal class SystemPrefsChange : IDisposable
    {
        /// <summary>
        /// Indicates the current state of HC mode
        /// </summary>
        private bool currentHighContrastSetting;

        /// <summary>
        /// Read the current system HC setting.
        /// </summary>
        /// <returns>The current HC mode</returns>
        private static bool GetSystemHCSetting()
        {
            return System.Windows.SystemParameters.HighContrast;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemPrefsChange"/> class.
        /// C'Tor
        /// </summary>
        public SystemPrefsChange()
        {
            // We need the current System.HighContrast value and save it for later.            
            currentHighContrastSetting = GetSystemHCSetting();

            // we need to inform the skinning engine of this initial state.
            InformUXLibraryHC(currentHighContrastSetting);

            // Also, we need to tell it the color setting.
            InformUXLibraryColor();

            // Next we need to register for the System.UserPreferenceChanged event.
            SystemEvents.UserPreferenceChanged += this.OnUserPreferenceChanged;
        }

        /// <summary>
        /// This event fires when one of the user personalizable settings,
        /// such as keyboard, mouse, locale and power, is changed by the user.
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="e">Event args with info about what settings were changed.</param>
        private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            bool currentHighContrast = GetSystemHCSetting();
            bool highContrastChanged = false;

            // SystemEvents may raise on another thread, so compare and store happen together under
            // the lock.
            lock (this)
            {
                highContrastChanged = this.currentHighContrastSetting != currentHighContrast;
                this.currentHighContrastSetting = currentHighContrast;
            }

            // High contrast is reported only on a change, while colour changes are reported on
            // every Color event.
            if (highContrastChanged)
            {
                this.InformUXLibraryHC(currentHighContrast);
            }

            if (e.Category == UserPreferenceCategory.Color)
            {
                this.InformUXLibraryColor();
            }
        }

        /// <summary>
        /// Pass on information about high contrast changes.
        /// </summary>
        /// <param name="highContrastEnabled">If high contrast mode is enabled.</param>
        private void InformUXLibraryHC(bool highContrastEnabled)
        {
            Skinning.HighContrastChanged(highContrastEnabled);
        }

        /// <summary>
        /// Pass on information about color setting changes.
        /// </summary>
        private void InformUXLibraryColor()
        {
            Skinning.SystemColorsChanged();
        }

        /// <summary>
        /// Cleans up when our process is cleanly exiting.
        /// </summary>
        public void Dispose()
        {
            // SystemEvents is static and would keep this instance alive until removed.
            SystemEvents.UserPreferenceChanged -= this.OnUserPreferenceChanged;
        }
    }
}
