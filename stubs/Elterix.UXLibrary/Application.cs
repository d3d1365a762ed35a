// Stand-in for the host framework's application classes: only the members that Elterix.Wpf.UI calls.
namespace Ellemex.Framework.UXLibrary
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Threading;
    using System.Windows;
    using Ellemex.Framework.Toolkit;

    /// <summary>
    /// The flavours of an application.
    /// </summary>
    public enum ApplicationFlavour
    {
        Essentials,
        Trial,
        Lite,
        Expert,
    }

    /// <summary>
    /// Tells which application runs, in which flavour.
    /// </summary>
    public interface IApplicationPolicy
    {
        /// <summary>
        /// Gets the application id.
        /// </summary>
        /// <returns>The application id.</returns>
        string GetApplicationId();

        /// <summary>
        /// Gets the flavour.
        /// </summary>
        /// <returns>The flavour.</returns>
        ApplicationFlavour GetFlavour();
    }

    /// <summary>
    /// Event data of <see cref="EllemexApplication.UICultureChanged"/>.
    /// </summary>
    public class UICultureChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The base of every application of the framework.
    /// </summary>
    public class EllemexApplicationEssential : Application
    {
        /// <summary>
        /// Gets the running application, or null if it is of another kind.
        /// </summary>
        public static new EllemexApplicationEssential Current
        {
            get
            {
                return Application.Current as EllemexApplicationEssential;
            }
        }

        /// <summary>
        /// Gets or sets the application's name.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// An application of the framework.
    /// </summary>
    public class EllemexApplication : EllemexApplicationEssential
    {
        /// <summary>
        /// Raised when the UI culture has changed.
        /// </summary>
        public event EventHandler<UICultureChangedEventArgs> UICultureChanged;

        /// <summary>
        /// Gets the running application, or null if it is of another kind.
        /// </summary>
        public static new EllemexApplication Current
        {
            get
            {
                return Application.Current as EllemexApplication;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether changes of the system's display settings are followed.
        /// </summary>
        public bool EnableSystemPrefsEvents { get; set; }

        /// <summary>
        /// Gets or sets the application policy.
        /// </summary>
        public IApplicationPolicy ApplicationPolicy { get; set; }

        /// <summary>
        /// Changes the UI culture and raises <see cref="UICultureChanged"/>.
        /// </summary>
        /// <param name="culture">The new UI culture.</param>
        public void ChangeUICulture(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentUICulture = culture;
            var handler = this.UICultureChanged;
            if (null != handler)
            {
                handler(this, new UICultureChangedEventArgs());
            }
        }

        /// <summary>
        /// Opens the vendor's web link with the given id in the browser, without waiting.
        /// </summary>
        /// <param name="id">The link id.</param>
        public void OpenLicenseLink(int id)
        {
            ThrowAway.Invoke(() => Process.Start("http://www.vendor.example/weblink?id=" + id.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
