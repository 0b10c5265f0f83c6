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
    public class ExportViewModel : ObservableObject, IDataErrorInfo
    {
        /// <summary>
        /// Used only by the Feedback command and stored without a null check.
        /// </summary>
        private PWLogger _logger;
        private bool? _dialogResult;

        /// <summary>
        /// Logging starts on until the caller assigns it.
        /// </summary>
        private bool _allowLogging = true;
        private bool _firstRun = false;
        private string _title = "";

        /// <summary>
        /// Maps a bound property name to its message; an empty map means Error and the indexer
        /// report no problems.
        /// </summary>
        private Dictionary<string, string> validationErrors = new Dictionary<string, string>();

        /// <summary>
        /// Constructor for the current PW Project.
        /// </summary>
        /// <param name="logger"></param>
        internal ExportViewModel(PWLogger logger)
        {
            _logger = logger;
        }

        public bool AllowLogging
        {
            get { return _allowLogging; }
            set
            {
                _allowLogging = value;
                RaisePropertyChangedEvent("AllowLogging");
            }
        }

        /// <summary>
        /// FirstRun and NotFirstRun share one field, so each setter raises both names to keep their
        /// bindings in step.
        /// </summary>
        public bool FirstRun
        {
            get { return _firstRun; }
            set
            {
                _firstRun = value;
                RaisePropertyChangedEvent("FirstRun");
                RaisePropertyChangedEvent("NotFirstRun");
            }
        }

        /// <summary>
        /// Inverted form of FirstRun for bindings that need the negation.
        /// </summary>
        public bool NotFirstRun
        {
            get { return !_firstRun; }
            set
            {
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

        /// <summary>
        /// Bound to the window caption in ExportWindow.xaml; the empty default shows a blank
        /// caption.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChangedEvent("Title");
            }
        }

        public string VersionString
        {
            get { return PropertyWizard.Core.App.ThisApp.FullAppVersion; }
        }

        #region Validation

        /// <summary>
        /// Checks all the data to see if it's valid.
        /// </summary>
        private void Validate()
        {
            
        }
        #endregion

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
                if (validationErrors.Count > 0)
                {
                    return "Errors found.";
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns the error message for the property with the given name.
        /// </summary>
        public string this[string columnName]
        {
            // Null for a name with no entry, which the binding reads as no error on that property.
            get
            {
                if (validationErrors.ContainsKey(columnName))
                {
                    return validationErrors[columnName];
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Allows job end-users to send feedback about the app.
        /// </summary>
        public ICommand FeedbackCommand
        {
            // Each read returns a new command with no predicate, so the button is always enabled.
            get
            {
                return new DelegateCommand(SendFeedback);
            }
        }

        /// <summary>
        /// Allows users to cancel the dialog without making any changes.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(Cancel);
            }
        }

        /// <summary>
        /// Commits any changes and closes the dialog.
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                return new DelegateCommand(OK);
            }
        }

        /// <summary>
        /// Launches my website in a browser.
        /// </summary>
        public ICommand NavigateToWebsiteCommand
        {
            get
            {
                return new DelegateCommand(NavigateToWebsite);
            }
        }

        /// <summary>
        /// Launches my privacy policy in a browser.
        /// </summary>
        public ICommand NavigateToPrivacyPolicyCommand
        {
            get
            {
                return new DelegateCommand(NavigateToPrivacyPolicy);
            }
        }

        /// <summary>
        /// Used to control the results of the dialog.
        /// </summary>
        public bool? DialogResult
        {
            // Bound to DialogCloser.DialogResult on the window, so raising the change here sets
            // Window.DialogResult and closes the dialog.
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
            // UseShellExecute lets the URL open in the default browser instead of being run as an
            // executable.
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
