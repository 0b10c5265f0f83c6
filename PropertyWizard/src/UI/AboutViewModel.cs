using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using PropertyWizard.Logger;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Contains the view of PW Settings controlled by a
    /// View Model with all its associated data bindings.
    /// </summary>
    public class AboutViewModel : ObservableObject, IDataErrorInfo
    {
        /// <summary>
        /// Used only by the Feedback command and stored without a null check.
        /// </summary>
        private readonly PWLogger _logger;
        private bool? _dialogResult;
        /// <summary>
        /// Maps a bound property name to its message; an empty map means no errors are reported.
        /// </summary>
        private readonly Dictionary<string, string> validationErrors = new();

        /// <summary>
        /// Logging starts on, and both model checks start off, until the caller assigns them.
        /// </summary>
        bool _allowLogging = true;
        bool _extraChecksEnabled = false;
        bool _openCheckEnabled = false;
        bool _synchCheckEnabled = false;
        /// <summary>
        /// False here makes NotFirstRun true, so the model check panel is shown by default.
        /// </summary>
        bool _firstRun = false;

        /// <summary>
        /// Constructor for the current PW Project.
        /// </summary>
        /// <param name="logger"></param>
        internal AboutViewModel(PWLogger logger)
        {
            _logger = logger;
        }

        public bool AllowLogging
        {
            get { return _allowLogging; }
            set {
                _allowLogging = value;
                RaisePropertyChangedEvent("AllowLogging");
            }
        }

        public bool ExtraChecksEnabled
        {
            get { return _extraChecksEnabled; }
            set {
                _extraChecksEnabled = value;
                RaisePropertyChangedEvent("ExtraChecksEnabled");
            }
        }

        public bool OpenCheckEnabled
        {
            get { return _openCheckEnabled; }
            set
            {
                _openCheckEnabled = value;
                RaisePropertyChangedEvent("OpenCheckEnabled");
            }
        }

        public bool SynchCheckEnabled
        {
            get { return _synchCheckEnabled; }
            set
            {
                _synchCheckEnabled = value;
                RaisePropertyChangedEvent("SynchCheckEnabled");
            }
        }


        /// <summary>
        /// FirstRun and NotFirstRun share one field, so each setter raises both names to keep their
        /// bindings in step.
        /// </summary>
        public bool FirstRun
        {
            get { return _firstRun; }
            set {
                _firstRun = value;
                RaisePropertyChangedEvent("FirstRun");
                RaisePropertyChangedEvent("NotFirstRun");
            }
        }

        /// <summary>
        /// BooleanToVisibilityConverter cannot invert, so the XAML binds the check panel's
        /// visibility to this negated form.
        /// </summary>
        public bool NotFirstRun
        {
            get { return !_firstRun; }
            set {
                _firstRun = !value;
                RaisePropertyChangedEvent("FirstRun");
                RaisePropertyChangedEvent("NotFirstRun");
            }
        }

        /// <summary>
        /// No change notification is raised, so the text is read once when bound.
        /// </summary>
        public string MyText
        {
            get { return Properties.Resources.AboutText; }
        }

        public string VersionString
        {
            get { return PropertyWizard.Core.App.ThisApp.FullAppVersion; }
        }

        #region Validation

        /// <summary>
        /// Returns an error message indicating what is 
        /// wrong with this object.
        /// </summary>
        public string Error
        {
            // Returns one generic message whenever any entry exists, and null when there are none,
            // which WPF treats as valid.
            get 
            {
                if (validationErrors.Count > 0) {
                    return "Errors found.";
                } else
                    return null;
            }
        }

        /// <summary>
        /// Returns the error message for the property with the given name.
        /// </summary>
        public string this[string columnName]
        {
            // Null for a name with no entry, which the binding reads as no error on that property.
            get {
                if (validationErrors.ContainsKey(columnName)) {
                    return validationErrors[columnName];
                } else
                    return null;
            }
        }

        #endregion

        /// <summary>
        /// Allows job end-users to send feedback about the app.
        /// </summary>
        public ICommand FeedbackCommand
        {
            // Each read returns a new command with no predicate, so the button is always enabled.
            get {
                return new DelegateCommand(SendFeedback);
            }
        }

        /// <summary>
        /// Allows users to cancel the dialog without making any changes.
        /// </summary>
        public ICommand CancelCommand
        {
            get {
                return new DelegateCommand(Cancel);
            }
        }

        /// <summary>
        /// Commits any changes and closes the dialog.
        /// </summary>
        public ICommand OKCommand
        {
            get {
                return new DelegateCommand(OK);
            }
        }

        /// <summary>
        /// Launches my website in a browser.
        /// </summary>
        public ICommand NavigateToWebsiteCommand
        {
            get {
                return new DelegateCommand(NavigateToWebsite);
            }
        }

        /// <summary>
        /// Launches my privacy policy in a browser.
        /// </summary>
        public ICommand NavigateToPrivacyPolicyCommand
        {
            get {
                return new DelegateCommand(NavigateToPrivacyPolicy);
            }
        }

        /// <summary>
        /// Used to control the results of the dialog.
        /// </summary>
        public bool? DialogResult
        {
            // Bound to DialogCloser.DialogResult on the window, so raising the change here is what
            // sets Window.DialogResult and closes the dialog.
            get { return _dialogResult; }
            set
            {
                _dialogResult = value;
                RaisePropertyChangedEvent("DialogResult");
            }
        }

        #region Command Methods

        /// <summary>
        /// Allows job end-users to send feedback.
        /// </summary>
        private void SendFeedback()
        {
            _logger.ReportFeedback();
        }

        /// <summary>
        /// Cancels the dialog, closes the UI window.
        /// </summary>
        private void Cancel()
        {
            // False closes the window and tells the caller to discard the edited values.
            DialogResult = false;
        }

        /// <summary>
        /// Commits changes to the PW Settings, closes the UI window.
        /// </summary>
        private void OK()
        {
            // No check is made here, so OK always closes with true.
            DialogResult = true;
        }

        /// <summary>
        /// Open a browser to my primary website.
        /// </summary>
        private void NavigateToWebsite()
        {
            // UseShellExecute is needed on .NET Core and later to open a URL in the default
            // browser; without it Process.Start treats the URL as an executable and throws.
            Process.Start(new ProcessStartInfo("http://www.vendor.example/") { UseShellExecute = true });
        }

        /// <summary>
        /// Open a browser to my privacy policy web page.
        /// </summary>
        private void NavigateToPrivacyPolicy()
        {
            Process.Start(new ProcessStartInfo("http://www.vendor.example/privacy-policy/") { UseShellExecute = true });
        }

        #endregion // Command Methods
    }
}
