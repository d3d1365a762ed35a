/*
 * Routes the Help command (ApplicationCommands.Help) to one shared static binding, either for
 * every Window and Popup or for single elements. On execution the handler starts the help app
 * through a protocol URI if its package folder exists under the local application data directory.
 * If it was not started, the handler builds a BBCode message from resource keys and shows it with
 * ShowKnowHow, owned by the root window of the command's source. Before the first not-installed
 * message, the message resource in the shared WPF UI dictionary is formatted once with a link ID
 * from the application resources.
 */
namespace Ellemex.Framework.Wpf.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using Ellemex.Framework.Toolkit;
    using Ellemex.Framework.UXLibrary;
    using Ellemex.Framework.UXLibrary.Controls;
    using Ellemex.Framework.UXLibrary.Dialogs;

    /// <summary>
    /// Binds the help command messages for the whole application.
    /// </summary>
    internal class HelpCommandBinding
    {
        /// <summary>
        /// Indicates whether we already changed
        /// the Web-Link ID for KnowHow.
        /// </summary>
        private static bool isWebLinkIdReplaced = false;

        /// <summary>
        /// Gets a command binding for helps
        /// </summary>
        private static CommandBinding HelpBinding { get; set; }

        /// <summary>
        /// Initializes static members of the class
        /// </summary>
        static HelpCommandBinding()
        {
            // The static constructor creates the binding once, so BindAll and Bind share the same
            // instance and the same handlers.
            HelpBinding = new CommandBinding(ApplicationCommands.Help, CommandHandler, CanExecuteHandler);
        }

        /// <summary>
        /// Class bindings make the Help command (F1 by default through ApplicationCommands.Help)
        /// reach CommandHandler in every Window and Popup without a per-instance call; AppStartHook
        /// calls this at startup.
        /// </summary>
        public static void BindAll()
        {
            Logger.Debug("Registering class command on help binding");
            CommandManager.RegisterClassCommandBinding(typeof(Window), HelpBinding);
            // Popup does not derive from Window, so it needs its own registration for the binding
            // to apply to popups.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Primitives.Popup), HelpBinding);
        }

        /// <summary>
        /// Registers a handler with the given element to be able to capture 'F1' statements
        /// </summary>
        /// <param name="element">Element to register this handler with</param>
        public static void Bind(UIElement element)
        {
            // Adds the shared binding to one element, for elements that the class bindings do not
            // reach.
            element.CommandBindings.Add(HelpBinding);
        }

        /// <summary>
        /// Finds the Web-Link ID to KnowHow.
        /// </summary>
        /// <returns>The Web-Link ID or a default value.
        /// </returns>
        private static string FindHelpNotInstallWebLinkId()
        {
            // Falls back to "3" when the application resources have no entry for the key or the
            // entry is not a string; a resource of another type is ignored.
            string defaultWebLinkId = "3";
            string languageResourceId = "Ellemex.Global.HelpNotInstallWebLinkId";
            var languageResource = Application.Current.TryFindResource(languageResourceId);
            // The is check already excludes null, so the as cast below cannot yield null.
            if (null != languageResource && languageResource is string)
            {
                defaultWebLinkId = languageResource as string;
            }

            return defaultWebLinkId;
        }

        /// <summary>
        /// Replaces the the Web-Link ID to KnowHow.
        /// (not best solution)
        /// </summary>
        private static void ReplaceHelpNotInstallWebLinkId()
        {
            // The flag is set before the lookup, so the resource is formatted at most once per
            // process; the formatted text replaces the original in the dictionary, which keeps no
            // unformatted copy.
            if (!isWebLinkIdReplaced)
            {
                isWebLinkIdReplaced = true;
                // Indexing a ResourceDictionary with a missing key returns null, which the check
                // below handles.
                object languageResource = WpfUIGlobalDictionaryHook.Dictionary["Ellemex.Framework.Wpf.UI.HelpNotInstalled5"];
                if (null != languageResource)
                {
                    // The stored text is used as a composite format string with the link ID as
                    // argument {0}; e.g. with ID "3" a {0} in the text becomes 3.
                    WpfUIGlobalDictionaryHook.Dictionary["Ellemex.Framework.Wpf.UI.HelpNotInstalled5"] = string.Format(languageResource.ToString(), FindHelpNotInstallWebLinkId());
                }
            }
        }

        /// <summary>
        /// Returns early with e.Handled set when the help app was started; otherwise it falls
        /// through to the fallback dialog and leaves e.Handled unset.
        /// </summary>
        private static void CommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            Logger.Debug("Executing help command handler");

            bool launched = false;
            HelpLauncherExceptionReason failureReason = HelpLauncherExceptionReason.NotInstalled; // initialize with anything
            string applicationTitle = null;

            try
            {
                Logger.Debug("Trying to launch Knowhow");
                // A missing EllemexApplicationEssential instance throws NotImplementedException,
                // which the catch below does not handle.
                var app = EllemexApplicationEssential.Current;
                if (null == app)
                {
                    throw new NotImplementedException("Launching Knowhow of non-EllemexApplication-based programs is not implemented");
                }
                else
                {
                    applicationTitle = app.Name;
                    // The help app counts as installed only when this package folder exists; if it
                    // is missing, launched stays false and the dialog is shown.
                    string knowhowPath = Path.Combine(Environment.GetEnvironmentVariable("LocalAppData"), "Packages\\EllemexAG.EllemexKnowHow_k5ye2zvjqqeaw");
                    if (string.IsNullOrEmpty(knowhowPath) || !Directory.Exists(knowhowPath))
                    {
                        Logger.Debug("Got empty Knowhow path");
                        launched = false;      
                    }
                    else
                    {
                        // Process.Start with a protocol URI goes through the shell; a missing
                        // protocol handler surfaces as Win32Exception, which is caught below.
                        Process.Start("neroknowhow://");
                        launched = true;
                    }
                }
            }
            catch (Win32Exception winException)
            {
                Logger.Debug("Launching KnowHow failed with exception", winException);
                // A launch failure is reported as NotInstalled, the same value failureReason
                // starts with.
                failureReason = HelpLauncherExceptionReason.NotInstalled;
            }

            if (launched)
            {
                Logger.Debug("Launching KnowHow succeeded");
                e.Handled = true;
                return;
            }
            else
            {
                Logger.Debug("Launching KnowHow failed", failureReason);
            }

            string errorTypeLocalizationId = null;
            // Picks the message resource key for the reason; the not-installed key is first
            // formatted with the link ID.
            switch (failureReason)
            {
                case HelpLauncherExceptionReason.NotInstalled:
                    ReplaceHelpNotInstallWebLinkId();
                    errorTypeLocalizationId = "Ellemex.Framework.Wpf.UI.HelpNotInstalled5";
                    break;
                case HelpLauncherExceptionReason.CannotLoad:
                    errorTypeLocalizationId = "Ellemex.Framework.Wpf.UI.CannotLoadHelp";
                    break;
            }

            // Walks up the logical Parent chain from the command source to its root; the walk ends
            // with null if a parent is not a FrameworkElement, and the dialog gets a Window owner
            // only if the root is one.
            FrameworkElement dependencyObject = e.Source as FrameworkElement;
            while (dependencyObject != null && dependencyObject.Parent != null)
            {
                dependencyObject = dependencyObject.Parent as FrameworkElement;
            }

            string buttonText;
            string consoleMessage;
            ITextSource content;
            ITextSource caption;

            if (failureReason == HelpLauncherExceptionReason.NotInstalled)
            {
                // ToString on the indexer result throws if the key is missing from the shared
                // dictionary; the anonymous object's property names match the bracketed names
                // HEADER and CONTENT in the template string.
                buttonText = WpfUIGlobalDictionaryHook.Dictionary["Ellemex.Framework.Wpf.UI.HelpNotInstalled4"].ToString();
                consoleMessage = "Ellemex.Framework.Wpf.UI.HelpNotInstalled3";
                content = TextSource.Bbcode(TextSource.DynamicCompound(TextSource.String("[B][HEADER][/B][LINEBREAK][CONTENT]"), new
                        {
                            HEADER = "Ellemex.Framework.Wpf.UI.HelpNotAvailableMessageHeader",
                            CONTENT = errorTypeLocalizationId
                        }));
                caption = TextSource.Bbcode(TextSource.DynamicCompound(TextSource.String("[LINEBREAK][CONTENT]"), new
                        {
                            CONTENT = consoleMessage
                        }));

                ShowKnowHow.Show(caption, content, buttonText, applicationTitle, dependencyObject as Window);
            }
            else // (failureReason == HelpLauncherExceptionReason.CannotLoad)
            {
                // Builds the same texts and dialog as the not-installed branch; only the CONTENT
                // key differs, through errorTypeLocalizationId.
                buttonText = WpfUIGlobalDictionaryHook.Dictionary["Ellemex.Framework.Wpf.UI.HelpNotInstalled4"].ToString();
                consoleMessage = "Ellemex.Framework.Wpf.UI.HelpNotInstalled3";
                content = TextSource.Bbcode(TextSource.DynamicCompound(TextSource.String("[B][HEADER][/B][LINEBREAK][CONTENT]"), new
                        {
                            HEADER = "Ellemex.Framework.Wpf.UI.HelpNotAvailableMessageHeader",
                            CONTENT = errorTypeLocalizationId
                        }));
                caption = TextSource.Bbcode(TextSource.DynamicCompound(TextSource.String("[LINEBREAK][CONTENT]"), new
                        {
                            CONTENT = consoleMessage
                        }));

                ShowKnowHow.Show(caption,
                    content,
                    buttonText,
                    applicationTitle,
                    dependencyObject as Window);
            }
        }

        /// <summary>
        /// Handling the query stops it from routing further, so no outer handler can disable the
        /// command where this binding applies.
        /// </summary>
        private static void CanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enable command.
            e.CanExecute = true;
            e.Handled = true;
        }
    }
}
