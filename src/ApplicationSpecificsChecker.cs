namespace Ellemex.Framework.Wpf.UI
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;
    using Ellemex.Framework.Toolkit;

    /// <summary>
    /// Checker for the application specifics.
    /// Check the minimally required keys that should be
    /// available after merging the global dictionaries in
    /// the correct order.
    /// </summary>
    internal class ApplicationSpecificsChecker
    {
        /// <summary>
        /// The expected entries.
        /// </summary>
        private static Dictionary<string, Type> expectedEntries = new Dictionary<string, Type>()
                                                                      {
                                                                          { "Ellemex.Global.AboutBoxBackground", typeof(ImageSource) },
                                                                          { "Ellemex.Global.ApplicationLogoGeometry", typeof(Geometry) },
                                                                          { "Ellemex.Global.ApplicationBrandingBrush", typeof(Brush) },
                                                                      };

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationSpecificsChecker"/> class.
        /// </summary>
        /// <exception cref="FrameworkException">
        /// The specifics failed the check.
        /// </exception>
        public ApplicationSpecificsChecker()
        {
            var app = System.Windows.Application.Current;

            // Each required key must exist, have an assignable type and, if freezable, be frozen;
            // the first failure throws and stops startup.
            foreach (var entry in expectedEntries)
            {
                // TryFindResource returns null rather than throwing, so absence is checked
                // explicitly.
                var content = app.TryFindResource(entry.Key);
                if (null == content)
                {
                    throw new FrameworkException("Expect the entry `" + entry.Key + "' in the global resource dictionary");
                }

                if (!entry.Value.IsAssignableFrom(content.GetType()))
                {
                    throw new FrameworkException(string.Format(CultureInfo.InvariantCulture, "The global resource entry `{0}' is expected to have type `{1}', but has the incompatible type `{2}'", entry.Key, entry.Value, content.GetType()));
                }

                var freezable = content as Freezable;
                // An unfrozen freezable shared from the application dictionary could not be used
                // across threads.
                if (null != freezable && !freezable.IsFrozen)
                {
                    throw new FrameworkException("The global resource `" + entry.Key + "' is a Freezable and must be frozen");
                }
            }
        }
    }
}
