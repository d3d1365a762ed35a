namespace Ellemex.Framework.Wpf.UI.Example
{
    using System;
    using System.Windows;
    using Ellemex.Framework.UXLibrary;

    /// <summary>
    /// Does the host's part: starts Elterix.Wpf.UI, shows the About box and ends the library on exit.
    /// Arguments: the application id (default 1) and the flavour (default Trial).
    /// </summary>
    public partial class App : EllemexApplication
    {
        /// <summary>
        /// The library's initializer.
        /// </summary>
        private WpfUiInitializer initializer;

        /// <inheritdoc/>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            this.Name = "Elterix.Wpf.UI Example";
            this.EnableSystemPrefsEvents = true;
            this.ApplicationPolicy = new CommandLinePolicy(
                e.Args.Length > 0 ? e.Args[0] : "1",
                e.Args.Length > 1 ? (ApplicationFlavour)Enum.Parse(typeof(ApplicationFlavour), e.Args[1], true) : ApplicationFlavour.Trial);

            this.initializer = new WpfUiInitializer();
            this.initializer.OnStartup();
            this.MainWindow = new AboutBox();
            this.MainWindow.Show();
        }

        /// <inheritdoc/>
        protected override void OnExit(ExitEventArgs e)
        {
            this.initializer.OnExit();
            base.OnExit(e);
        }

        /// <summary>
        /// The application id and flavour given on the command line.
        /// </summary>
        private class CommandLinePolicy : IApplicationPolicy
        {
            private readonly string applicationId;

            private readonly ApplicationFlavour flavour;

            public CommandLinePolicy(string applicationId, ApplicationFlavour flavour)
            {
                this.applicationId = applicationId;
                this.flavour = flavour;
            }

            public string GetApplicationId()
            {
                return this.applicationId;
            }

            public ApplicationFlavour GetFlavour()
            {
                return this.flavour;
            }
        }
    }
}
