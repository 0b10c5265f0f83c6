using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Input;
using IPropertyWizard;

namespace PropertyWizard.UI
{
    /// <summary>
    /// Contains the view of a single PW Formula controlled by a
    /// View Model with all its associated data bindings.
    /// </summary>
    public class EditPWFormulaViewModel : ObservableObject, IDataErrorInfo
    {
        private bool? _dialogResult;
        public IFormula Formula { get; private set; }

        /// <summary>
        /// Category and TargetProperty keep local copies and also write through to Formula, while
        /// FormulaText reads straight from Formula.
        /// </summary>
        private string _category = "";
        private readonly ObservableCollection<string> _categories = new();
        private string _targetProperty = "";
        private Dictionary<string, string> validationErrors = new Dictionary<string, string>();

        /// <summary>
        /// Each new view model gets a new formula with a fresh Guid, unless the caller assigns Id
        /// afterwards.
        /// </summary>
        public EditPWFormulaViewModel(IFormulaFactory formulaFactory)
        {
            Formula = formulaFactory.CreateFormula();
            Formula.Id = Guid.NewGuid();
        }

        /// <summary>
        /// The one ObservableCollection is refilled rather than replaced, so the ComboBox keeps its
        /// source; assigning null throws in the foreach.
        /// </summary>
        public IEnumerable<string> Categories
        {
            get
            {
                return _categories;
            }
            set
            {
                _categories.Clear();
                foreach (string item in value) {
                    _categories.Add(item);
                }
                RaisePropertyChangedEvent("Categories");
            }
        }

        public Guid Id
        {
            get { return Formula.Id; }
            set
            {
                Formula.Id = value;
                RaisePropertyChangedEvent("Id");
            }
        }

        public string Category
        {
            get { return _category; }
            set
            {
                _category = value;
                Formula.CategoryText = value;
                RaisePropertyChangedEvent("Category");
            }
        }

        public string VersionString
        {
            get { return PropertyWizard.Core.App.ThisApp.FullAppVersion; }
        }

        public string TargetProperty
        {
            get { return _targetProperty; }
            set
            {
                _targetProperty = value;
                Formula.TargetProperty = value;
                RaisePropertyChangedEvent("TargetProperty");
            }
        }

        public string FormulaText
        {
            get { return Formula.FormulaText; }
            set
            {
                Formula.FormulaText = value;
                RaisePropertyChangedEvent("FormulaText");
            }
        }

        #region Validation

        /// <summary>
        /// Checks all the data to see if it's valid.
        /// Adds error messages for all problems found.
        /// </summary>
        private void Validate()
        {
            // Cleared first so messages from an earlier OK click do not remain once the field is
            // fixed.
            validationErrors.Clear();
            // Whitespace-only input counts as empty for all three fields.
            if (String.IsNullOrWhiteSpace(Category))
            {
                validationErrors.Add("Category", "Please select an element Category.");
            }
            if (String.IsNullOrWhiteSpace(TargetProperty))
            {
                validationErrors.Add("TargetProperty", "Please enter the name of a Property.");
            }
            // Checked in order: blank, a leading '=', then the parser, so at most one FormulaText
            // entry is added and the parser never sees blank text.
            if (String.IsNullOrWhiteSpace(FormulaText))
            {
                validationErrors.Add("FormulaText", "Please enter some Formula Text.");
            }
            else if (FormulaText.StartsWith("="))
            {
                validationErrors.Add("FormulaText", "Formula Text should not start with '='");
            }
            else
            {
                // An empty string from the parser means the text parsed; any other value is shown
                // as the error.
                string ErrorDescription = Formula.CheckParseFormulaText();
                if ("" != ErrorDescription)
                {
                    validationErrors.Add("FormulaText", ErrorDescription);
                }
            }
            
            // A null property name tells WPF that every property changed, so all bindings re-query
            // the indexer and show or clear their errors.
            RaisePropertyChangedEvent(null);
        }
        #endregion

        /// <summary>
        /// Returns an error message indicating what is 
        /// wrong with this object.
        /// </summary>
        public string Error
        {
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
        /// Allows users to view the PW Formula Help.
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                return new DelegateCommand(Help);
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
        /// Used to control the results of the dialog.
        /// </summary>
        public bool? DialogResult
        {
            get { return _dialogResult; }
            set
            {
                _dialogResult = value;
                RaisePropertyChangedEvent("DialogResult");
            }
        }

        #region Command Methods

        /// <summary>
        /// Allows users to view the PW Formula Help.
        /// </summary>
        private void Help()
        {
            // UseShellExecute lets the URL open in the default browser, as for the About dialog
            // links.
            Process.Start(new ProcessStartInfo("http://www.vendor.example/propertywizard-help/") { UseShellExecute = true });
        }

        /// <summary>
        /// Cancels the dialog, closes the UI window.
        /// </summary>
        private void Cancel()
        {
            DialogResult = false;
        }

        /// <summary>
        /// Commits changes to the Formula, closes the UI window.
        /// Validates the input and only closes the window if OK.
        /// </summary>
        private void OK()
        {
            // Validation runs only here, so errors appear after an OK click and stay until the
            // next one, and the dialog stays open while any remain.
            Validate();
            if (validationErrors.Count == 0)
            {
                DialogResult = true;
            }
        }

        #endregion // Command Methods
    }
}
