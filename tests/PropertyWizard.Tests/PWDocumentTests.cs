/*
 * Integration tests for PWDocument on a RevitSession. Running formulas writes each element of the
 * target category. Recorded relations make changes to source elements queue re-evaluation of their
 * targets, which happens only when session.RunTasks runs. Nothing is written where PropertyWizard
 * is off, the model is read-only or the user is signed out, and the relation map is saved with the
 * model and read back on reopening.
 */
using Autodesk.Revit.DB;
using PropertyWizard.Core;
using Xunit;

namespace PropertyWizard.Tests
{
    public class PWDocumentTests
    {
        /// <summary>
        /// Reads the wall's instance Comments, the target of most formulas here; null means the
        /// value was never written.
        /// </summary>
        static string Comments(Element wall) => wall.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString();

        [Fact]
        public void AFormulaComputesItsTargetOnEveryElementOfTheCategory()
        {
            using var session = new RevitSession();
            var model = session.SwitchedOnModel();
            var walls = new[] { model.AddWall(10), model.AddWall(20) };
            var formula = session.AddFormula(model.Doc, "Walls", "Comments", "strcat(\"L=\", Length)");

            // Only the formulas passed are run, each on the elements of its own category.
            var results = session.PWDoc(model.Doc).RunFormulas(new[] { formula });

            Assert.Equal(OverallResult.Success, results.OverallResult);
            // Length is formatted in millimetres: the walls made with 10 and 20 give 3048 mm and
            // 6096 mm, and both count as updated.
            Assert.Equal(new[] { "L=3048 mm", "L=6096 mm" }, walls.Select(Comments));
            Assert.Contains("2 were updated", results.GetResultString());
        }

        [Fact]
        public void AChangedSourceReEvaluatesTheTargetsThatReadIt()
        {
            using var session = new RevitSession();
            var model = session.SwitchedOnModel();
            var wall = model.AddWall(10);
            var formula = session.AddFormula(model.Doc, "Walls", "Comments", "ProjectInfo.Author + \" / \" + Type.Cost");
            session.PWDoc(model.Doc).RunFormulas(new[] { formula });
            Assert.Equal("Ada / 12.5", Comments(wall));

            // The change is made in its own transaction, and Comments keep the old value until
            // RunTasks runs the queued re-evaluation.
            model.Change(() => model.Doc.ProjectInformation.GetParameters("Author").Single().Set("Grace"));
            Assert.Equal("Ada / 12.5", Comments(wall));
            session.RunTasks();
            Assert.Equal("Grace / 12.5", Comments(wall));

            // A change to the wall type's Cost reaches the wall through its Type.Cost source, and
            // 20.0 prints as 20.
            model.Change(() => model.WallType.GetParameters("Cost").Single().Set(20.0));
            session.RunTasks();
            Assert.Equal("Grace / 20", Comments(wall));

            // A wall added later also gets the formula's value once tasks run.
            var added = model.AddWall(5);
            session.RunTasks();
            Assert.Equal("Grace / 20", Comments(added));
        }

        [Fact]
        public void ATargetIsReEvaluatedAfterItsSourceChangesWhateverItsFirstResult()
        {
            using var session = new RevitSession();
            var model = session.SwitchedOnModel();
            var upToDate = model.AddWall(10);
            // This wall already holds the value the formula will compute, so its first result is
            // up to date, yet it must still be tracked as a target.
            model.Change(() => upToDate.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).Set("Ada"));
            var formula = session.AddFormula(model.Doc, "Walls", "Comments", "if(ProjectInfo.Author == \"Bad\", 1 m + 1 kg, ProjectInfo.Author)");
            session.PWDoc(model.Doc).RunFormulas(new[] { formula });

            var author = model.Doc.ProjectInformation.GetParameters("Author").Single();
            // With the author set to Bad, the if picks the unit error, so the new wall fails and
            // its Comments stay null.
            model.Change(() => author.Set("Bad"));
            var failed = model.AddWall(5);
            session.RunTasks();
            Assert.Null(Comments(failed));

            model.Change(() => author.Set("Grace"));
            session.RunTasks();
            // After the next change, both the once up-to-date wall and the once failed wall get
            // the new value.
            Assert.Equal(new[] { "Grace", "Grace" }, new[] { upToDate, failed }.Select(Comments));
        }

        [Fact]
        public void NothingIsWrittenWherePropertyWizardIsOffOrTheModelReadOnly()
        {
            using var session = new RevitSession();
            // A model made directly, not through SwitchedOnModel, has PropertyWizard off, so
            // RunFormulas reports Failed_PWNotSwitchedOn and writes nothing.
            var model = new RevitModel(session.RevitApp);
            var wall = model.AddWall(10);
            var formula = session.AddFormula(model.Doc, "Walls", "Comments", "\"x\"");
            Assert.Equal(OverallResult.Failed_PWNotSwitchedOn, session.PWDoc(model.Doc).RunFormulas(new[] { formula }).OverallResult);
            Assert.Null(Comments(wall));

            // The model is switched on and saved before being reopened read-only. Running then
            // reports Failed_DocumentReadOnly, and the queued tasks write nothing either.
            var enabler = session.DbDoc(model.Doc).PWEnabler;
            enabler.CreatePWEnabledParameter();
            enabler.SwitchPWOn();
            model.Doc.Save();
            var readOnly = session.RevitApp.OpenDocumentFile(model.Doc.PathName, readOnly: true);
            var pwDoc = session.PWDoc(readOnly);
            Assert.Equal(OverallResult.Failed_DocumentReadOnly, pwDoc.RunFormulas(pwDoc.GetFormulas()).OverallResult);
            session.RunTasks();
            Assert.Null(Comments(readOnly.GetElement(wall.UniqueId)));
        }

        [Fact]
        public void ASignedOutUserReopeningAChangedModelGetsNothingWritten()
        {
            using var session = new RevitSession();
            var model = session.SwitchedOnModel();
            session.AddFormula(model.Doc, "Walls", "Comments", "\"x\"");
            // The user signs out before the wall is added, so after reopening, the queued tasks
            // must leave its Comments null.
            session.Context.LoggedIn = false;
            var wall = model.AddWall(10);
            model.Doc.Save();
            model.Doc.Close();

            var reopened = session.RevitApp.OpenDocumentFile(model.Doc.PathName);
            session.RunTasks();
            Assert.Null(Comments(reopened.GetElement(wall.UniqueId)));
        }

        [Fact]
        public void SavingStoresTheMapAndReopeningReadsItBack()
        {
            using var session = new RevitSession();
            var model = session.SwitchedOnModel();
            var wall = model.AddWall(10);
            var formula = session.AddFormula(model.Doc, "Walls", "Comments", "ProjectInfo.Author");
            session.PWDoc(model.Doc).RunFormulas(new[] { formula });

            model.Doc.Save();
            model.Doc.Close();
            // Closing the model removes its PWDocument from the app.
            Assert.Null(session.App.GetPWDocument(session.DbDoc(model.Doc)));

            var reopened = session.RevitApp.OpenDocumentFile(model.Doc.PathName);
            var relations = session.PWDoc(reopened).ElementFormulaRelations.ToList();
            // The relation from the project information element to the wall for this formula must
            // come back from the saved file.
            Assert.Contains(relations, r => r._sourceElementUniqueId == reopened.ProjectInformation.UniqueId
                && r._targetElementUniqueId == wall.UniqueId && r._formulaGuid == formula.Id);
            // Right after opening, GetChangedElements is expected to return a collection rather
            // than null.
            Assert.NotNull(new PWRevit.RvtDbDoc(reopened, session.Context.Logger).GetChangedElements());
        }
    }
}
