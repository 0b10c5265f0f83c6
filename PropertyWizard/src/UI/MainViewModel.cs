/*
 * Holds one PWDocument's formulas for the main window's list, sorted by SortOrder and then Title,
 * and turns the window's buttons into calls on that document. Add, edit, delete and import each
 * change the document first and then call Refresh. Refresh rebuilds Formulas from the document, so
 * the list is never edited in place. The edit dialog is reached through ShowEditDialog, which the
 * constructor sets. File paths come from AskExportPath and AskImportPath, which the window must
 * assign; if either is left unset, its command does nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using IPropertyWizard;
using PropertyWizard.Core;
using PropertyWizard.RevitCommands;

namespace PropertyWizard.UI
{
    /// <summary>
    /// The main window's formulas and what its buttons do. The window asks the user for the export
    /// and import files and hands their paths in.
    /// </summary>
    internal class MainViewModel : ObservableObject
    {
        private readonly PWDocument _pwDoc;
        private readonly IContext _context;
        private IFormula _selectedFormula;

        internal MainViewModel(PWDocument pwDoc, IContext context)
        {
            _pwDoc = pwDoc;
            _context = context;
            // The default opens the WPF dialog with Revit's window as its owner, through the
            // context's window helper. Because this is a settable property, it can be replaced
            // before any command runs.
            ShowEditDialog = viewModel => new EditPWFormulaWindow(viewModel).ShowDialog(_context.WindowHelper);
            // Filling the list here means Formulas already holds the document's formulas when the
            // window binds to it.
            Refresh();
        }

        public ObservableCollection<IFormula> Formulas { get; } = new ObservableCollection<IFormula>();

        public IFormula SelectedFormula
        {
            get { return _selectedFormula; }
            set
            {
                _selectedFormula = value;
                // The name is a string literal, so renaming the property without changing it here
                // would leave bindings unaware of the change.
                RaisePropertyChangedEvent("SelectedFormula");
            }
        }

        /// <summary>
        /// Set by the window: asks for a file, null when the user cancels.
        /// </summary>
        internal Func<string> AskExportPath { get; set; }
        internal Func<string> AskImportPath { get; set; }

        /// <summary>
        /// Shows the edit-formula dialog; true when the user pressed OK.
        /// </summary>
        internal Func<EditPWFormulaViewModel, bool?> ShowEditDialog { get; set; }

        public ICommand AddCommand => new DelegateCommand(Add);
        public ICommand EditCommand => new DelegateCommand(Edit);
        public ICommand DeleteCommand => new DelegateCommand(Delete);
        public ICommand RunCommand => new DelegateCommand(Run);
        /// <summary>
        /// The file is written before the window is shown, so if Export throws, no window appears.
        /// </summary>
        public ICommand ExportCommand => new DelegateCommand(() => WithPath(AskExportPath, path =>
        {
            Export(path);
            var viewModel = new ExportViewModel(App.ThisApp._logger) { Title = "Formulas exported to " + path };
            new ExportWindow(viewModel).ShowDialog(_context.WindowHelper);
        }));
        public ICommand ImportCommand => new DelegateCommand(() => WithPath(AskImportPath, Import));
        public ICommand SettingsCommand => new DelegateCommand(Settings);

        private void Refresh()
        {
            Formulas.Clear();
            // Example: formulas (SortOrder 1, "B"), (1, "A") and (0, "C") are listed as C, A, B.
            foreach (IFormula f in _pwDoc.GetFormulas().OrderBy(f => f.SortOrder).ThenBy(f => f.Title))
            {
                Formulas.Add(f);
            }
        }

        private void Add()
        {
            var viewModel = new EditPWFormulaViewModel(_context.FormulaFactory)
            {
                Categories = _pwDoc.RvtDoc.GetCategoryNames().OrderBy(n => n)
            };
            // ShowEditDialog returns a bool?, so both false and null (dialog closed without a
            // result) count as cancel and leave the document unchanged.
            if (ShowEditDialog(viewModel) == true)
            {
                _pwDoc.AddFormula(viewModel.Formula);
                Refresh();
            }
        }

        private void Edit()
        {
            // With nothing selected, the command does nothing.
            if (SelectedFormula == null) return;
            var viewModel = new EditPWFormulaViewModel(_context.FormulaFactory)
            {
                Categories = _pwDoc.RvtDoc.GetCategoryNames().OrderBy(n => n),
                Id = SelectedFormula.Id,
                Category = SelectedFormula.CategoryText,
                TargetProperty = SelectedFormula.TargetProperty,
                FormulaText = SelectedFormula.FormulaText
            };
            // Name and SortOrder are copied straight onto viewModel.Formula, the object
            // UpdateFormula receives, so the selected formula's name and sort order are passed on
            // with the edit.
            viewModel.Formula.Name = SelectedFormula.Name;
            viewModel.Formula.SortOrder = SelectedFormula.SortOrder;
            if (ShowEditDialog(viewModel) == true)
            {
                _pwDoc.UpdateFormula(viewModel.Formula);
                Refresh();
            }
        }

        private void Delete()
        {
            if (SelectedFormula == null) return;
            _pwDoc.DeleteFormula(SelectedFormula);
            Refresh();
        }

        private void Run()
        {
            // Every formula of the document is run, not only the selected one, and the results go
            // to PWCommandManager for display.
            PWCommandManager.ShowResults(_context, _pwDoc.RunFormulas(_pwDoc.GetFormulas()));
        }

        private void Settings()
        {
            var logger = App.ThisApp._logger;
            logger.DialogManager.ShowAboutWindow(false, logger.Config);
        }

        private void WithPath(Func<string> askPath, Action<string> action)
        {
            // A path delegate that was never assigned yields null, which is treated the same as
            // the user cancelling.
            string path = askPath?.Invoke();
            if (path != null) action(path);
        }

        /// <summary>
        /// Writes the model's formulas to an XML file.
        /// </summary>
        internal void Export(string path)
        {
            // Each formula from GetFormulas must be a PWFormula, or the cast throws and nothing is
            // written. The root's children are what Import reads back.
            var root = new XElement("Formulas", _pwDoc.GetFormulas().Select(f => ((PWFormula)f).GetFormulaAsXElement()));
            new XDocument(root).Save(path);
        }

        /// <summary>
        /// Adds each formula of such a file to the model; elements that are not formulas, and formulas
        /// of a category the model doesn't have, are skipped.
        /// </summary>
        internal void Import(string path)
        {
            // Only direct children of the root that have the formula element name are read; the
            // root's own name is not checked. Errors from loading the file propagate to the
            // caller.
            foreach (XElement element in XDocument.Load(path).Root.Elements(PWFormula.FORMULA_ELEMENT))
            {
                PWFormula formula = PWFormula.CreateFormula(element);
                // A null from CreateFormula means the element could not be read as a formula, so
                // it is skipped.
                if (formula != null && _pwDoc.RvtDoc.CategoryExists(formula.CategoryText))
                {
                    _pwDoc.AddFormula(formula);
                }
            }
            // Refresh runs once, after all formulas have been added.
            Refresh();
        }
    }
}
