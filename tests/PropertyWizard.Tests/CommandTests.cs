/*
 * Tests the ribbon commands and the main view model end to end against a RevitSession. Run wraps
 * the session's Revit application in ExternalCommandData and installs RvtTaskDialogFactory
 * dialogs. It then runs the command inside OnConsole, which redirects standard input and output so
 * dialog prompts are captured as text and answers come from a string. The command classes read a
 * static Context, so tests call SetContext before Run. The export test writes a temp XML file,
 * edits it with LINQ to XML, imports it into a second model, and then checks that Edit keeps the
 * stored name and sort order.
 */
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IPropertyWizard;
using PropertyWizard.UI;
using PWRevit;
using Xunit;

namespace PropertyWizard.Tests
{
    public class CommandTests
    {
        /// <summary>
        /// Runs a command as the ribbon does, answering its task dialogs from the given input, and
        /// returns what the dialogs printed.
        /// </summary>
        static string Run(RevitSession session, IExternalCommand command, string input = "")
        {
            // The session gets a fresh RvtTaskDialogFactory, so dialogs the command opens print
            // into the captured text and read their answers from the given input.
            session.Context.TaskDialogFactory = new RvtTaskDialogFactory();
            return OnConsole(input, () =>
            {
                string message = "";
                // This is the argument set the ribbon hands a command: a UIApplication over the
                // session's application, a message by reference and an empty ElementSet. Any
                // result other than Succeeded fails the test.
                var data = new ExternalCommandData(new UIApplication(session.RevitApp));
                Assert.Equal(Result.Succeeded, command.Execute(data, ref message, new ElementSet()));
            });
        }

        /// <summary>
        /// Runs an action with the given standard input, and returns what it printed.
        /// </summary>
        static string OnConsole(string input, Action action)
        {
            var output = new StringWriter();
            // Console state is process-wide, so the old reader and writer are saved here and
            // restored in finally even when the action throws, for example on a failed assert
            // inside Run. Without this, later tests would keep reading and writing these
            // redirected streams.
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            // The action's reads draw from this string; the default empty input gives end of input
            // at once.
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            // The text is read after the streams are restored, and it holds everything the action
            // printed, prompts included.
            return output.ToString();
        }

        [Fact]
        public void ATaskDialogOffersCombinedButtonsAndAnswersItsDefault()
        {
            ITaskDialog dialog = new RvtTaskDialogFactory().NewTaskDialog("Question");
            // The flags combine with bitwise OR, and the prompt is expected to print both labels
            // in that order.
            dialog.CommonButtons = RvtTaskDialogCommonButtons.Yes | RvtTaskDialogCommonButtons.No;
            dialog.DefaultButton = RvtTaskDialogResult.No;
            var answer = RvtTaskDialogResult.Close;
            // The single newline is an empty answer, which must select DefaultButton (No) rather
            // than leave answer at its Close starting value.
            string shown = OnConsole("\n", () => answer = dialog.Show());
            Assert.Contains("[Yes] [No]", shown);
            Assert.Equal(RvtTaskDialogResult.No, answer);
        }

        /// <summary>
        /// The three command classes each keep Context in a static field that outlives a test, so
        /// any test that runs these commands must first point them at its own session.
        /// </summary>
        static void SetContext(RevitSession session)
        {
            CommandAddBadFormula.Context = session.Context;
            CommandRevitTest.Context = session.Context;
            CommandShowElementFormulaMap.Context = session.Context;
        }

        [Fact]
        public void TheTestCommandShowsTheBadFormulasParserError()
        {
            using var session = new RevitSession();
            SetContext(session);
            var model = session.SwitchedOnModel();
            var wall = model.AddWall(10);
            // With one wall and this formula, the summary counts 1 element, and the wall's Mark is
            // expected to stay empty after the test command runs.
            session.AddFormula(model.Doc, "Walls", "Mark", "\"W\"");

            // CommandAddBadFormula adds the unparseable 'Walls.Comments = Width *'. The test
            // command then lists it as not calculable, with the parser's syntax error.
            Run(session, new CommandAddBadFormula());
            string shown = Run(session, new CommandRevitTest());

            Assert.Contains("=== PropertyWizard Results ===", shown);
            Assert.Contains("Formula: 'Walls.Comments = Width *'", shown);
            Assert.Contains("Cannot be calculated by this version of PropertyWizard.", shown);
            Assert.Contains("Parser Error: Syntax error", shown);
            Assert.Contains("PropertyWizard checked 1 element(s):", shown);
            Assert.Equal("", wall.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString());
        }

        [Fact]
        public void TheMapCommandListsARelationMadeByARun()
        {
            using var session = new RevitSession();
            SetContext(session);
            var model = session.SwitchedOnModel();
            var wall = model.AddWall(10);
            var formula = session.AddFormula(model.Doc, "Walls", "Comments", "ProjectInfo.Author");
            // Running the formula records a relation from the project information element, which
            // is the source of ProjectInfo.Author, to the wall as target. The map command prints
            // it as source -> formula title -> target.
            session.PWDoc(model.Doc).RunFormulas(new[] { formula });

            string shown = Run(session, new CommandShowElementFormulaMap());
            Assert.Contains($"{model.Doc.ProjectInformation.UniqueId} -> Walls.Comments = ProjectInfo.Author -> {wall.UniqueId}", shown);
        }

        [Fact]
        public void FormulasExportToXmlAndImportIntoAnotherModel()
        {
            using var session = new RevitSession();
            var source = session.SwitchedOnModel();
            session.AddFormula(source.Doc, "Walls", "Comments", "strcat(\"L=\", Length)");
            session.AddFormula(source.Doc, "Doors", "Mark", "\"D\"");
            // A GUID file name in the temp folder keeps separate runs from sharing a file, and
            // finally deletes it whether or not the asserts pass.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                new MainViewModel(session.PWDoc(source.Doc), session.Context).Export(path);
                // A formula of a category the target model doesn't have, ahead of the others.
                var file = XDocument.Load(path);
                // new XElement(existing) makes a copy, so renaming its Category leaves the
                // exported Walls formula intact. AddFirst puts the unknown category ahead of the
                // rest, so the import must skip it and still read the formulas after it.
                var wallz = new XElement(file.Root.Elements().First());
                wallz.SetAttributeValue("Category", "Wallz");
                file.Root.AddFirst(wallz);
                file.Save(path);

                var target = session.SwitchedOnModel();
                var viewModel = new MainViewModel(session.PWDoc(target.Doc), session.Context);
                viewModel.Import(path);

                // The titles are sorted before comparing so the check does not depend on import
                // order; the Wallz formula must not appear.
                Assert.Equal(new[] { "Doors.Mark = \"D\"", "Walls.Comments = strcat(\"L=\", Length)" }, viewModel.Formulas.Select(f => f.Title).OrderBy(t => t));

                // Edit keeps the formula's name and place in the list.
                var pwDoc = session.PWDoc(target.Doc);
                var door = pwDoc.GetFormulas().Single(f => f.CategoryText == "Doors");
                // The name and sort order are set through the document, not the dialog, so the
                // edit below must carry them over from the stored formula.
                door.Name = "door width note";
                door.SortOrder = 2;
                pwDoc.UpdateFormula(door);
                viewModel.SelectedFormula = door;
                // The dialog delegate changes only the text and returns true as if OK were
                // pressed, so no window is shown.
                viewModel.ShowEditDialog = edit => { edit.FormulaText = "\"E\""; return true; };
                viewModel.EditCommand.Execute(null);
                // The formula is read back from the document by Id, so the check sees what
                // EditCommand stored rather than the door object in memory.
                var edited = pwDoc.GetFormulas().Single(f => f.Id == door.Id);
                Assert.Equal(("door width note", 2, "\"E\""), (edited.Name, edited.SortOrder, edited.FormulaText));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
