/*
 * Builds and shows the two modal dialogs PWLogger calls for, both shown with the host's window
 * helper from IContext. ShowAboutWindow seeds a view model from Config and copies the choices back
 * only when the window returns true. CollectUserFeedback builds a small feedback form in code with
 * Send and Cancel buttons, and copies the typed text into the feedback only when Send closed it.
 */
using System.Windows.Controls;
using IPropertyWizard;
using PropertyWizard.Abstract;
using PropertyWizard.Logger;
using RallaRel;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Opens the settings (About) window and the feedback dialog.
    /// </summary>
    internal class DialogManager : IDialogManager
    {
        private readonly PWLogger _logger;
        private readonly IContext _context;

        internal DialogManager(PWLogger logger, IContext context)
        {
            _logger = logger;
            _context = context;
        }

        /// <summary>
        /// On OK the choices are written back to the config, and the logging choice counts as made.
        /// </summary>
        public bool ShowAboutWindow(bool firstRun, Config config)
        {
            // Before any choice is made, logging starts ticked; afterwards the saved choice is
            // shown.
            var viewModel = new AboutViewModel(_logger)
            {
                AllowLogging = config.LoggingChoiceSet ? config.LoggingEnabled : true,
                ExtraChecksEnabled = config.ExtraChecksEnabled,
                OpenCheckEnabled = config.OpenCheckEnabled,
                SynchCheckEnabled = config.SynchCheckEnabled,
                FirstRun = firstRun
            };
            var window = new AboutWindow(viewModel);
            // Any result other than true, such as Cancel or closing the window, returns false and
            // leaves config as it was; a first choice that was never made stays unmade, so
            // CollectConfig asks again.
            if (window.ShowDialog(_context.WindowHelper) != true)
            {
                return false;
            }

            config.LoggingEnabled = viewModel.AllowLogging;
            // The choice counts as made even when the user kept the ticked default.
            config.LoggingChoiceSet = true;
            config.OpenCheckEnabled = viewModel.OpenCheckEnabled;
            config.SynchCheckEnabled = viewModel.SynchCheckEnabled;
            return true;
        }

        /// <summary>
        /// Fills the feedback from what the user typed; the "Hide this error" box is offered only
        /// for error feedback.
        /// </summary>
        public bool CollectUserFeedback(string title, string message, IFeedback feedback, out bool hideErrors, bool isErrorFeedback)
        {
            var control = new FeedbackControl();
            // Collapsed rather than Hidden, so the checkbox takes no space in plain feedback.
            control.HideThisErrorCheckbox.Visibility = isErrorFeedback ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            // IsDefault lets Enter press Send; IsCancel lets Esc or the Cancel button close the
            // dialog with a result that is not true.
            var send = new Button { Content = "Send", IsDefault = true, Width = 75, Margin = new System.Windows.Thickness(5) };
            var cancel = new Button { Content = "Cancel", IsCancel = true, Width = 75, Margin = new System.Windows.Thickness(5) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
            buttons.Children.Add(send);
            buttons.Children.Add(cancel);
            var panel = new StackPanel { Margin = new System.Windows.Thickness(10) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = System.Windows.TextWrapping.Wrap });
            panel.Children.Add(control);
            panel.Children.Add(buttons);

            var window = new PlacementWindow
            {
                Title = title,
                Width = 450,
                SizeToContent = System.Windows.SizeToContent.Height,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner,
                Content = panel
            };
            // Send closes nothing by itself; setting DialogResult to true closes the modal window
            // and makes ShowDialog return true.
            send.Click += (s, e) => window.DialogResult = true;

            bool sent = window.ShowDialog(_context.WindowHelper) == true;
            // Read after the window closes, sent or not, so a ticked box hides the error even on
            // Cancel; for plain feedback it is always false.
            hideErrors = isErrorFeedback && control.HideThisErrorCheckbox.IsChecked == true;
            if (sent)
            {
                // The fields are filled only on Send, so a cancelled dialog leaves the feedback
                // object as it was created.
                feedback.Name = control.NameTextBox.Text;
                feedback.Email = control.EmailTextBox.Text;
                feedback.Comments = control.CommentsTextBox.Text;
            }
            return sent;
        }
    }
}
