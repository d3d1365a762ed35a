namespace Ellemex.Framework.Wpf.UI
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Ellemex.Framework.Toolkit;
    using Ellemex.Framework.UXLibrary;
    using Ellemex.Framework.UXLibrary.Controls;

    /// <summary>
    /// Implements a custom "About" dialog.
    /// </summary>
    public partial class AboutBox : ToolWindow
    {
        /// <summary>
        /// The running application. Do not speculate
        /// about the types of the members exposed by
        /// this variable, since it is unclear if the
        /// current application is derived from
        /// <see cref="EllemexApplication"/>.
        /// </summary>
        private EllemexApplication application;

        /// <summary>
        /// Ongoing animation.
        /// </summary>
        private System.Windows.Media.Animation.Storyboard applicationDefinitionStoryboard;

        /// <summary>
        /// <see langword="true" /> iff the <see
        /// cref="applicationDefinitionStoryboard"/> is
        /// running and hence needs to be paused before we
        /// create an new storyboard.
        /// </summary>
        private bool storyboardRuns;

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutBox"/> class.
        /// </summary>
        public AboutBox()
        {
            // The handler is attached to the application-wide event, so it is detached again when
            // the window closes; otherwise the application would keep this window reachable.
            this.application = EllemexApplication.Current;
            if (this.application != null)
            {
                this.application.UICultureChanged += this.UICultureChanged;
                this.Closed += (sender, e) => this.application.UICultureChanged -= this.UICultureChanged;
            }

            this.InitializeComponent();
            // The storyboard is looked up from the textbox resources, which exist only after
            // InitializeComponent has run.
            this.applicationDefinitionStoryboard = (System.Windows.Media.Animation.Storyboard)this.ApplicationDefinitionTextbox.FindResource("ApplicationDefinitionStoryboard");

            try
            {
                if (this.application != null)
                {
                    string copyright = this.application.FindResource("Ellemex.Global.Copyright").ToString();
                    copyright = copyright.Replace('\n', ' ');
                    string address = this.application.FindResource("Ellemex.Global.CompanyAddress").ToString();
                    this.txtCopyrightAndAddress.Text = copyright + " " + address;
                }
            }
            catch
            {
                // ignore error
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="AboutBox"/> class.
        /// </summary>
        ~AboutBox()
        {
            // Unsubscribes from the application event; this only runs if nothing else still
            // references the window.
            if (this.application != null)
            {
                this.application.UICultureChanged -= this.UICultureChanged;
            }
        }

        /// <summary>
        /// Handler after successful UI culture change.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="UICultureChangedEventArgs"/> for the event.
        /// </param>
        private void UICultureChanged(object sender, UICultureChangedEventArgs e)
        {
            // A culture change can alter the text length, so the scroll timings are recomputed.
            this.UpdateAnimation();
        }

        /// <summary>
        /// Click handler for the "Close" button. Closes this
        /// window.
        /// </summary>
        /// <param name="sender">
        /// The object where the event handler is attached.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Drags window.
        /// </summary>
        /// <param name="sender">
        /// Sender.
        /// </param>
        /// <param name="e">
        /// Empty mouse event base arguments.
        /// </param>
        private void borderTitle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Hyperlink click event, opens the Ellemex webpage.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // The launch runs through ThrowAway so a slow or failing browser start does not block
            // the click handler.
            ThrowAway.Invoke(() =>
                    {
                        try
                        {
                            Process.Start("http://www.vendor.example");
                        }
                        catch (System.ComponentModel.Win32Exception ex)
                        {
                            Logger.Warn("Launching Ellemex website failed", ex);
                        }
                    });
        }

        /// <summary>
        /// Update animation after the application definition
        /// textbox has loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ApplicationDefinitionTextbox_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateAnimation();
        }

        /// <summary>
        /// Update animation for application description (calling Definitionist).
        /// </summary>
        private void UpdateAnimation()
        {
            // A running storyboard is paused and rewound to its start before being reconfigured,
            // so the new timings take effect from offset zero.
            if (this.storyboardRuns)
            {
                this.applicationDefinitionStoryboard.Pause(this);
                this.applicationDefinitionStoryboard.Seek(this, TimeSpan.Zero, System.Windows.Media.Animation.TimeSeekOrigin.BeginTime);
                this.storyboardRuns = false;
            }

            double actualTextHeight = this.ApplicationDefinitionTextbox.ActualHeight;
            double scrollContainerHeight = this.ApplicationDefinitionCanvas.ActualHeight;

            // The container is hidden, not collapsed, so the row keeps its height when there is no
            // text.
            this.ApplicationDefinitionContainer.Visibility = string.IsNullOrEmpty(this.ApplicationDefinitionTextbox.Text) ? Visibility.Hidden : Visibility.Visible;

            // A zero canvas height means layout has not happened yet; text that fits needs no
            // scrolling.
            if (scrollContainerHeight <= 0 || actualTextHeight <= scrollContainerHeight)
            {
                // no need to scroll at all
                return;
            }

            var firstPhaseAnimation = (System.Windows.Media.Animation.DoubleAnimation)this.applicationDefinitionStoryboard.Children[0];
            var secondPhaseAnimation = (System.Windows.Media.Animation.DoubleAnimation)this.applicationDefinitionStoryboard.Children[1];

            // Example: 10 lines give 12 seconds for the first phase, moving the text from 0 to
            // minus its full height after a 4 second pause.
            double wholeTextLineCount = this.ApplicationDefinitionTextbox.LineCount;
            const double SecondsPerLine =
                1.2; // seconds to scroll an average line upwards to start position (as estimation for time to scrol text completely upwards)
            double firstPhaseScrollTime = wholeTextLineCount * SecondsPerLine;

            firstPhaseAnimation.BeginTime = TimeSpan.FromSeconds(4);
            firstPhaseAnimation.Duration = TimeSpan.FromSeconds(firstPhaseScrollTime);
            firstPhaseAnimation.From = 0;
            firstPhaseAnimation.To = -actualTextHeight;

            // The second phase scrolls the text back in from below at the same speed; for a canvas
            // of 80 and text of 240 it takes 80/240 of 12, that is 4 seconds.
            double secondPhaseDuration = (scrollContainerHeight / actualTextHeight) * firstPhaseScrollTime;

            // The second phase starts exactly when the first ends, so the text re-enters straight
            // after leaving.
            secondPhaseAnimation.BeginTime = TimeSpan.FromSeconds(4.0 + firstPhaseScrollTime);
            secondPhaseAnimation.Duration = TimeSpan.FromSeconds(secondPhaseDuration);
            secondPhaseAnimation.From = scrollContainerHeight;
            secondPhaseAnimation.To = 0;

            // Begin is controllable so that Pause and Seek above can act on it later.
            this.applicationDefinitionStoryboard.Begin(this, true);
            this.storyboardRuns = true;
        }
    }
}
