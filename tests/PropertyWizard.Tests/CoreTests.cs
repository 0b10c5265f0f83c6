/*
 * Unit tests for the formula model and its helpers, run without Revit. They cover PWFormula
 * parsing and titles, how ApplyToElements responds to the per-error callback, XML round trips,
 * summaries from PWResults, the source-to-target ElementFormulaMap, task order in PWTaskManager,
 * and validation in the edit view model. FailingElement counts its checks and answers every check
 * with an error, and Step records its name in a shared log when run.
 */
using IPropertyWizard;
using PropertyWizard.Core;
using PropertyWizard.UI;
using Xunit;

namespace PropertyWizard.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Builds a formula with a fresh Id but does not parse it, so IsValidFormula stays false
        /// until CheckParseFormulaText runs.
        /// </summary>
        static PWFormula Formula(string category, string target, string text) =>
            new PWFormula { Id = Guid.NewGuid(), CategoryText = category, TargetProperty = target, FormulaText = text };

        /// <summary>
        /// An element whose every evaluation fails.
        /// </summary>
        class FailingElement : IPWElement
        {
            /// <summary>
            /// Walls matches the formulas here; the tests set Doors to check that other categories
            /// are skipped.
            /// </summary>
            public string Category = "Walls";
            /// <summary>
            /// This count shows whether the element was evaluated at all.
            /// </summary>
            public int Checks;
            public string ElementUniqueId => "e";
            public IRvtElementId RvtElementId => null;
            public bool IsElementType => false;
            public IList<IRvtElement> SourceElements { get; } = new List<IRvtElement>();
            public IResult CheckParameterByFormula(string parameter, Parser.Formula parserFormula)
            {
                Checks++;
                return new PWResult(PWUpdateResult.RESULT_ERROR, "boom");
            }
            public IResult SetParameterByValue(IResult result) => result;
            public string GetCategoryName() => Category;
        }

        [Fact]
        public void FormulaParsingTitleAndTarget()
        {
            var good = Formula("Walls", "Fire Rating", "\"EI \" + 30");
            Assert.False(good.IsValidFormula);
            // An empty string from CheckParseFormulaText means success, and only then does
            // IsValidFormula turn true.
            Assert.Equal("", good.CheckParseFormulaText());
            Assert.True(good.IsValidFormula);
            // A target name with a space is bracketed in the title, as in [Fire Rating]; a plain
            // name like Mark is not. The title shows a failed formula too.
            Assert.Equal("Walls.[Fire Rating] = \"EI \" + 30", good.Title);

            var bad = Formula("Walls", "Mark", "1 +");
            Assert.Contains("Syntax error", bad.CheckParseFormulaText());
            Assert.False(bad.IsValidFormula);
            Assert.Equal("Walls.Mark = 1 +", bad.Title);

            var typeFormula = Formula("Doors", "Type.Cost", "1");
            // A "Type." prefix marks a type property, and TargetPropertyClean drops it:
            // "Type.Cost" becomes "Cost".
            Assert.True(typeFormula.TargetsTypeProperty);
            Assert.Equal("Cost", typeFormula.TargetPropertyClean);
        }

        [Fact]
        public void ApplyToElementsFollowsTheUsersAnswers()
        {
            var formula = Formula("Walls", "Mark", "1");
            var door = new FailingElement { Category = "Doors" };
            var walls = Enumerable.Range(0, 3).Select(_ => new FailingElement()).ToList();
            var all = new List<IPWElement> { door };
            all.AddRange(walls);

            int asked = 0;
            bool ignoreAll = false;
            // The list holds the door, then three walls. The door is never checked and yields no
            // result. The first wall errors, and the callback answers SKIP_REMAINING once, so the
            // other two walls come back SKIPPED without a check. That gives three results: error,
            // skipped, skipped.
            var results = formula.ApplyToElements(all, (f, r) => { asked++; return PWResultResponse.SKIP_REMAINING; }, ref ignoreAll).ToList();
            Assert.Equal(0, door.Checks);
            Assert.Equal(new[] { PWUpdateResult.RESULT_ERROR, PWUpdateResult.SKIPPED, PWUpdateResult.SKIPPED }, results.Select(r => r.Result));
            Assert.Equal(1, asked);

            asked = 0;
            // With IGNORE_NEXT, only the first error asks the callback. The other two errors are
            // still returned, and ignoreAll stays false, so the answer lasts only for this call.
            results = formula.ApplyToElements(walls, (f, r) => { asked++; return PWResultResponse.IGNORE_NEXT; }, ref ignoreAll).ToList();
            Assert.Equal(3, results.Count);
            Assert.Equal(1, asked);
            Assert.False(ignoreAll);

            // IGNORE_ALL is written back through the ref flag. Passed into the next call, it stops
            // the callback entirely, so asked stays 0.
            formula.ApplyToElements(walls, (f, r) => { asked++; return PWResultResponse.IGNORE_ALL; }, ref ignoreAll).ToList();
            Assert.True(ignoreAll);
            asked = 0;
            formula.ApplyToElements(walls, (f, r) => { asked++; return PWResultResponse.CONTINUE; }, ref ignoreAll).ToList();
            Assert.Equal(0, asked);
        }

        [Fact]
        public void FormulaXmlRoundTrip()
        {
            var formula = Formula("Walls", "Mark", "strcat(\"W\", 1)");
            // The copy gets a new Id rather than the source's, and it comes back already parsed
            // and valid.
            var copy = PWFormula.CreateFormula(formula.GetFormulaAsXElement());
            Assert.Equal(("Walls", "Mark", "strcat(\"W\", 1)"), (copy.CategoryText, copy.TargetProperty, copy.FormulaText));
            Assert.NotEqual(formula.Id, copy.Id);
            Assert.True(copy.IsValidFormula);
            // A Formula element with only a Category gives null instead of a formula.
            Assert.Null(PWFormula.CreateFormula(new System.Xml.Linq.XElement("Formula", new System.Xml.Linq.XAttribute("Category", "Walls"))));
        }

        [Fact]
        public void ResultStringCountsAndGroupsErrors()
        {
            var good = Formula("Walls", "Mark", "1");
            good.CheckParseFormulaText();
            var bad = Formula("Walls", "Mark", "1 +");
            bad.CheckParseFormulaText();
            // The good formula has six results: one up to date, two updated, two with the same
            // error text and one that could not be borrowed. The bad formula has none and failed
            // to parse.
            var results = new PWResults
            {
                [good] = new List<IResult>
                {
                    new PWResult(PWUpdateResult.RESULT_UP_TO_DATE),
                    new PWResult(PWUpdateResult.RESULT_UPDATED),
                    new PWResult(PWUpdateResult.RESULT_UPDATED),
                    new PWResult(PWUpdateResult.RESULT_ERROR, "Property name not recognised: Width"),
                    new PWResult(PWUpdateResult.RESULT_ERROR, "Property name not recognised: Width"),
                    new PWResult(PWUpdateResult.UNABLE_TO_BORROW),
                },
                [bad] = new List<IResult>()
            };
            // The count of 6 covers good's results only. Equal error texts are grouped with their
            // count, and bad is listed as not calculable together with its parser error.
            string text = results.GetResultString();
            Assert.Contains("PropertyWizard checked 6 element(s):", text);
            Assert.Contains("1 was up-to-date", text);
            Assert.Contains("2 were updated", text);
            Assert.Contains("2 gave the error: 'Property name not recognised: Width'", text);
            Assert.Contains("1 could not be borrowed", text);
            Assert.Contains("Cannot be calculated by this version of PropertyWizard.", text);
            Assert.Contains("Parser Error: Syntax error", text);
        }

        [Fact]
        public void ElementFormulaMapTracksSources()
        {
            var map = new ElementFormulaMap();
            var f = Guid.NewGuid();
            // UpdateMap returns the sources newly linked to target "t" for formula f, with
            // duplicates dropped: a, then b.
            Assert.Equal(new[] { "a", "b" }, map.UpdateMap(f, "t", new[] { "a", "b", "a" }));
            // The call replaces the source set. a is dropped, b was already linked, so only the
            // new c is returned.
            Assert.Equal(new[] { "c" }, map.UpdateMap(f, "t", new[] { "b", "c" }));
            // After the replacement, a change to a reaches no target, while c leads to t.
            Assert.Empty(map.GetElementsToUpdate("a"));
            Assert.Equal("t", map.GetElementsToUpdate("c").Single()._targetElementUniqueId);
            // Deleting by the formula's GUID removes all of its relations, leaving the map empty.
            map.DeleteRelationsForFormula(f);
            Assert.Empty(map.GetRelations());
        }

        class Step : ITask
        {
            private readonly List<string> _log; private readonly string _name;
            public Step(List<string> log, string name) { _log = log; _name = name; }
            public void Execute() => _log.Add(_name);
        }

        [Fact]
        public void TaskManagerRunsMinorThenTransactionsThenNewestMajor()
        {
            var log = new List<string>();
            bool transactions = false;
            // The delegate tells the manager whether a transaction can be opened now; the test
            // flips it later to release the write task.
            var manager = new PWTaskManager(() => transactions);
            manager.AddMajorTask(new Step(log, "major1"));
            manager.AddMajorTask(new Step(log, "major2"));
            manager.AddTransactionTask(new Step(log, "write"));
            manager.AddMinorTask(new Step(log, "minor1"));
            manager.AddMinorTask(new Step(log, "minor2"));

            bool finished = false;
            // While transactions are blocked, minor tasks run first in the order added, then major
            // tasks newest first (major2 before major1). The write task waits, so finished stays
            // false.
            for (int i = 0; i < 6; i++) manager.Execute(out finished);
            Assert.Equal(new[] { "minor1", "minor2", "major2", "major1" }, log);
            Assert.False(finished);

            transactions = true;
            // Once transactions are allowed, one more call runs the write task and reports the
            // queue finished.
            manager.Execute(out finished);
            Assert.True(finished);
            Assert.Equal("write", log.Last());
        }

        [Fact]
        public void EditDialogValidatesOnOK()
        {
            var vm = new EditPWFormulaViewModel(new PWFormulaFactory()) { Category = "Walls", TargetProperty = "Mark", FormulaText = " " };

            // OK validates the text and puts the message under the "FormulaText" key, and
            // DialogResult stays null while an error is shown. The texts checked here are
            // whitespace only, a leading '=', then an unparseable formula.
            vm.OKCommand.Execute(null);
            Assert.Equal("Please enter some Formula Text.", vm["FormulaText"]);
            vm.FormulaText = "=1";
            vm.OKCommand.Execute(null);
            Assert.Equal("Formula Text should not start with '='", vm["FormulaText"]);
            vm.FormulaText = "1 +";
            vm.OKCommand.Execute(null);
            Assert.Contains("Syntax error", vm["FormulaText"]);
            Assert.Null(vm.DialogResult);

            vm.FormulaText = "1 + 2";
            vm.OKCommand.Execute(null);
            // A valid text clears Error and sets DialogResult to true.
            Assert.Null(vm.Error);
            Assert.True(vm.DialogResult);

            // A text changed after an earlier parse is parsed again.
            vm = new EditPWFormulaViewModel(new PWFormulaFactory()) { Category = "Walls", TargetProperty = "", FormulaText = "Width" };
            vm.OKCommand.Execute(null);
            vm.FormulaText = "Width *";
            vm.TargetProperty = "Mark";
            vm.OKCommand.Execute(null);
            Assert.Contains("Syntax error", vm["FormulaText"]);
            Assert.Null(vm.DialogResult);
        }
    }
}
