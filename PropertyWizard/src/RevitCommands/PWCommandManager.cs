/*
 * Carries out the four ribbon commands against the model's PWDocument, which each one looks up
 * through App.ThisApp and gives up with false when there is none. The main-window command first
 * offers to switch PropertyWizard on, the test command checks all formulas and shows the summary,
 * another adds an unparsable formula, and the last lists the element-formula map. ShowResults is
 * shared and turns a run's overall result into a dialog message.
 */
using System;
using System.Linq;
using IPropertyWizard;
using PropertyWizard.Core;
using PropertyWizard.UI;

namespace PropertyWizard.RevitCommands
{
    /// <summary>
    /// What the ribbon commands do with the active model.
    /// </summary>
    internal class PWCommandManager : ICommandManager
    {
        /// <summary>
        /// Offers to switch PropertyWizard on where it is off, then opens the main window.
        /// </summary>
        public bool ShowMainWindow(IRvtDbDoc dbDoc, IContext context)
        {
            PWDocument pwDoc = App.ThisApp.GetPWDocument(dbDoc);
            // A null PWDocument ends the command with false before any dialog opens.
            if (pwDoc == null) return false;

            if (!pwDoc.IsPWEnabled)
            {
                ITaskDialog dialog = context.TaskDialogFactory.NewTaskDialog("PropertyWizard");
                dialog.MainInstruction = "PropertyWizard is not switched on in this model.";
                dialog.MainContent = "Once it is on, the model's formulas are kept up to date as its elements change.";
                dialog.AddCommandLink(RvtTaskDialogCommandLinkId.CommandLink1, "Switch PropertyWizard on");
                dialog.AddCommandLink(RvtTaskDialogCommandLinkId.CommandLink2, "Cancel");
                // Only CommandLink1 goes on; the Cancel link, closing the dialog or any other
                // result returns false with nothing changed.
                if (dialog.Show() != RvtTaskDialogResult.CommandLink1) return false;

                IPWEnabler enabler = dbDoc.PWEnabler;
                // Short-circuit: CreatePWEnabledParameter runs only when the model is not set up
                // yet, and if it fails the switch is never turned on.
                if (!enabler.IsPWSetUp() && !enabler.CreatePWEnabledParameter()) return false;
                // The model's own switch is set first, then the PWDocument is told, both before
                // the window opens.
                enabler.SwitchPWOn();
                pwDoc.SwitchedOn();
            }

            // Reached whether PropertyWizard was already on or was just switched on; the window is
            // modal, shown with the host's window helper, and the command returns true whatever
            // the window's result.
            var window = new MainWindow(new MainViewModel(pwDoc, context));
            window.ShowDialog(context.WindowHelper);
            return true;
        }

        /// <summary>
        /// Checks every formula of the model without writing and shows the summary.
        /// </summary>
        public bool ShowRevitTestWindow(IRvtDbDoc dbDoc, IContext context)
        {
            PWDocument pwDoc = App.ThisApp.GetPWDocument(dbDoc);
            if (pwDoc == null) return false;

            // Returns true even when the run failed, since ShowResults shows the failure as a
            // message and the command itself ran.
            ShowResults(context, pwDoc.CheckFormulas(pwDoc.GetFormulas()));
            return true;
        }

        /// <summary>
        /// Adds a formula that does not parse, so the summary's parser-error branch can be seen.
        /// </summary>
        public bool AddBadFormula(IRvtDbDoc dbDoc, IContext context)
        {
            PWDocument pwDoc = App.ThisApp.GetPWDocument(dbDoc);
            if (pwDoc == null) return false;

            IFormula formula = context.FormulaFactory.CreateFormula();
            // A new Guid keeps this formula apart from every existing one.
            formula.Id = Guid.NewGuid();
            formula.CategoryText = "Walls";
            formula.TargetProperty = "Comments";
            // The trailing operator with nothing after it is what leaves the text unparsable.
            formula.FormulaText = "Width *";
            pwDoc.AddFormula(formula);
            return true;
        }

        /// <summary>
        /// Lists each relation as source element, formula and target element.
        /// </summary>
        public bool ShowElementFormulaMap(IRvtDbDoc dbDoc, IContext context)
        {
            PWDocument pwDoc = App.ThisApp.GetPWDocument(dbDoc);
            if (pwDoc == null) return false;

            // ToDictionary throws ArgumentException if two formulas share an Id, so the map is
            // only shown for distinct ids.
            var titles = pwDoc.GetFormulas().ToDictionary(f => f.Id, f => f.Title);
            // A lazy query that runs when string.Join reads it below. A relation whose formula is
            // no longer in the model shows its Guid instead of a title; for example, source A, a
            // formula titled T and target B give the line "A -> T -> B".
            var lines = pwDoc.ElementFormulaRelations.Select(rel =>
                rel._sourceElementUniqueId + " -> "
                + (titles.TryGetValue(rel._formulaGuid, out string title) ? title : rel._formulaGuid.ToString())
                + " -> " + rel._targetElementUniqueId);

            ITaskDialog dialog = context.TaskDialogFactory.NewTaskDialog("PropertyWizard Element Formula Map");
            dialog.MainInstruction = "Source element -> formula -> target element";
            // One line per relation; with no relations the content is empty.
            dialog.MainContent = string.Join(Environment.NewLine, lines);
            dialog.CommonButtons = RvtTaskDialogCommonButtons.Close;
            dialog.Show();
            return true;
        }

        /// <summary>
        /// The summary of a run, or why it did not run.
        /// </summary>
        internal static void ShowResults(IContext context, PWResults results)
        {
            ITaskDialog dialog = context.TaskDialogFactory.NewTaskDialog("PropertyWizard Results");
            // Four failure kinds get a fixed message; every other overall result, whether success
            // or not, shows the result string.
            switch (results.OverallResult)
            {
                case OverallResult.Failed_EntitlementNone:
                    dialog.MainContent = "Please sign in to your Autodesk account to run formulas.";
                    break;
                case OverallResult.Failed_PWNotSwitchedOn:
                    dialog.MainContent = "PropertyWizard is not switched on in this model.";
                    break;
                case OverallResult.Failed_DocumentReadOnly:
                    dialog.MainContent = "The model is read-only.";
                    break;
                case OverallResult.Failed_TransactionCancelled:
                    dialog.MainContent = "The changes could not be written to the model.";
                    break;
                default:
                    dialog.MainContent = results.GetResultString();
                    break;
            }
            // Every case gets a single Close button.
            dialog.CommonButtons = RvtTaskDialogCommonButtons.Close;
            dialog.Show();
        }
    }
}
