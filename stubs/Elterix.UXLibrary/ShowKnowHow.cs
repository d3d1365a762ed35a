// Stand-in for the host framework's help notice: only the members that Elterix.Wpf.UI calls.
namespace Ellemex.Framework.UXLibrary.Dialogs
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Why the help could not be launched.
    /// </summary>
    public enum HelpLauncherExceptionReason
    {
        NotInstalled,
        CannotLoad,
    }

    /// <summary>
    /// Shows the notice about the KnowHow help app.
    /// </summary>
    public static class ShowKnowHow
    {
        /// <summary>
        /// Shows a modal window with the caption, the content and one closing button.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="content">The content.</param>
        /// <param name="buttonText">The text of the closing button.</param>
        /// <param name="applicationTitle">The window title.</param>
        /// <param name="owner">The owning window, or null.</param>
        public static void Show(ITextSource caption, ITextSource content, string buttonText, string applicationTitle, Window owner)
        {
            var panel = new StackPanel() { Margin = new Thickness(12) };
            var window = new Window()
            {
                Title = applicationTitle,
                Content = panel,
                Owner = owner,
                Width = 420,
                SizeToContent = SizeToContent.Height,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner,
            };
            panel.Children.Add(new TextBlock(caption.CreateInline()) { FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(new TextBlock(content.CreateInline()) { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 8, 0, 12) });
            var button = new Button() { Content = buttonText, HorizontalAlignment = HorizontalAlignment.Right, Padding = new Thickness(12, 2, 12, 2) };
            button.Click += (sender, e) => window.Close();
            panel.Children.Add(button);
            window.ShowDialog();
        }
    }
}
