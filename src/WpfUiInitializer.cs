namespace Ellemex.Framework.Wpf.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Ellemex.Framework.Toolkit;
    using Ellemex.Framework.UXLibrary;
    using Ellemex.Framework.UXLibrary.Skins;

    /// <summary>
    /// WPF UI library initializer.
    ///
    /// Goals of the UI framework:
    ///  - Have a clearly defined public interface for the UI part. This is used via the IOC
    ///  - Register default skin pages as public objects so they can be referenced from
    ///    xaml, but don't force anybody to use anything we provide
    ///  - Embed a basic default skin that we can use
    ///  - Be as flexibale as it can get for my UI designer in WPF to make custom skins
    ///
    /// </summary>
    public class WpfUiInitializer : EllemexWpfInitializerBase
    {
        #region EllemexWpfInitializerBase

        /// <summary>
        /// Initializer parents.
        /// </summary>
        protected override IEnumerable<Lazy<IEllemexWpfInitializer>> Parents
        {
            get
            {
                return new List<Lazy<IEllemexWpfInitializer>>
                {
                    new Lazy<IEllemexWpfInitializer>(() => new UxLibraryInitializer()),
                };
            }
        }

        /// <summary>
        /// Merge the global dictionaries on a ellemex object in the correct
        /// order into the application.
        /// </summary>
        protected override void OnMergeGlobalDictionaries()
        {
            // The base merge runs first, then this dictionary is inserted at index 0 so every
            // other merged dictionary overrides it.
            base.OnMergeGlobalDictionaries();

            // Insert our Global Dictionary on position 0, so that all other global
            // dictionaries, in particular the framework ones take precedence (and so
            // we can invert the normal dependency to PublicInterface).
            Application.Current.Resources.MergedDictionaries.Insert(0, WpfUIGlobalDictionaryHook.Dictionary);
        }
        
        /// <summary>
        /// Initializes the object.
        /// </summary>
        protected override void OnStartupImpl()
        {
            base.OnStartupImpl();
            // Startup work runs after the base startup, so the parent initializers are already set
            // up.
            new AppStartHook();
        }
        
        /// <summary>
        /// Destroys the object.
        /// </summary>
        protected override void OnExitImpl()
        {
            base.OnExitImpl();
            // The exit hook runs after the base exit logic.
            new AppExitHook();
        }
        
        #endregion
    }
}
