namespace Ellemex.Framework.Wpf.UI {
    using System;
    using System.Windows;

    /// <summary>
    /// Global dictionary.
    /// </summary>
    internal static class WpfUIGlobalDictionaryHook {
        /// <summary>
        /// The global resource dictionary.
        /// </summary>
        private static ResourceDictionary globalResourceDictionary;

        /// <summary>
        /// Initializes static members of the <see cref="WpfUIGlobalDictionaryHook"/> class.
        /// </summary>
        static WpfUIGlobalDictionaryHook() {
            // The dictionary always exists, even if the strings below fail to load.
            globalResourceDictionary = new ResourceDictionary();

            // A missing or unloadable strings file leaves the dictionary empty instead of failing
            // type initialisation.
            try {
                var dict = new ResourceDictionary() { Source = new Uri("pack://application:,,,/Elterix.Wpf.UI;Component/Strings_WpfUI.xaml") };
                globalResourceDictionary.MergedDictionaries.Add(dict);
            } catch (ArgumentException) {
                // ignore (elterix.wpf api does not contain expected files)
                return;
            } catch (InvalidOperationException) {
                // ignore (calling executable does not use elterix.wpf api, muss use local xaml file)
                return;
            } catch (System.IO.IOException) {
                // ignore (strings file or its assembly cannot be found)
                return;
            }
        }

        /// <summary>
        /// Gets the global resource dictionary.
        /// </summary>
        public static ResourceDictionary Dictionary
                                                {
                                                       get
                                                       {
                                                           return globalResourceDictionary;
                                                       }
                                                }
    }
}
