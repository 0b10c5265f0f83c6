/*
 * Exercises the Revit-side adapters against small models built with RevitModel. Most tests start
 * an App through TestContext.WithApp inside a ConfigFolder. They then wrap the model in
 * RvtParameter, RvtElement or RvtDbDoc and check unit conversion, path evaluation, formula
 * storage, change tracking, category lookup and enabling. The last test uses a full RevitSession
 * so the updater and its licence check are live. Parameter writes run inside Change so a
 * transaction is open, while the checks that follow read outside one.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using IPropertyWizard;
using Parser.Grammars;
using PropertyWizard.Core;
using PWRevit;
using UnitsNet;
using Xunit;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace PropertyWizard.Tests
{
    public class RevitSideTests
    {
        /// <summary>
        /// Adds a project-information parameter of the given spec in its own transaction. Returns
        /// both the adapter and the raw Revit parameter, so a test can check the converted value
        /// and the stored internal value.
        /// </summary>
        static IParameter Param(RevitModel m, string name, ForgeTypeId spec, out Parameter raw)
        {
            Parameter p = null;
            m.Change(() => p = m.Doc.ProjectInformation.AddParameter(new InternalDefinition(name, spec)));
            raw = p;
            return new RvtParameter(p);
        }

        [Fact]
        public void ParametersReadAndWriteWithUnits()
        {
            var m = new RevitModel();
            var text = Param(m, "Text", SpecTypeId.String.Text, out _);
            var integer = Param(m, "Count", SpecTypeId.Int.Integer, out _);
            var number = Param(m, "Factor", SpecTypeId.Number, out _);
            var yesNo = Param(m, "Done", SpecTypeId.Boolean.YesNo, out var rawYesNo);
            var length = Param(m, "Depth", SpecTypeId.Length, out var rawLength);
            var area = Param(m, "Floor Area", SpecTypeId.Area, out _);
            var volume = Param(m, "Space", SpecTypeId.Volume, out _);
            var power = Param(m, "Load", SpecTypeId.ElectricalPower, out _);
            var current = Param(m, "Current", SpecTypeId.Current, out _);

            // All these writes share one transaction.
            m.Change(() =>
            {
                // Writing the same text twice reports UPDATED and then UP_TO_DATE, so SetValue
                // compares against the stored value before it writes.
                Assert.Equal(PWUpdateResult.RESULT_UPDATED, text.SetValue(new Value("EI 30")));
                Assert.Equal(PWUpdateResult.RESULT_UP_TO_DATE, text.SetValue(new Value("EI 30")));
                integer.SetValue(new Value(3));
                number.SetValue(new Value(2.5));
                yesNo.SetValue(new Value(true));
                // 3.048 m is exactly 10 ft, the raw value checked below.
                length.SetValue(new Value(Length.FromMeters(3.048)));
                area.SetValue(Value.FromAreaInSqFeet(10));
                volume.SetValue(new Value(Volume.FromCubicMeters(1)));
                power.SetValue(Value.FromPowerInWatts(1000));
                current.SetValue(new Value(ElectricCurrent.FromAmperes(16)));
            });

            Assert.Equal("EI 30", text.GetValue().ToString());
            Assert.Equal(3, integer.GetValue().AsObject());
            Assert.Equal(2.5, number.GetValue().AsObject());
            // Yes/No is stored as the integer 1 but is read back through the adapter as a bool.
            Assert.Equal(1, rawYesNo.AsInteger());
            Assert.Equal(true, yesNo.GetValue().AsObject());
            // Length is stored in feet: 3.048 m / 0.3048 = 10.0, compared to 9 decimal places.
            Assert.Equal(10.0, rawLength.AsDouble(), 9);
            Assert.Equal(3.048, length.GetValue().AsLengthInMeters(), 9);
            Assert.Equal(10.0, area.GetValue().AsAreaInSquareFeet(), 9);
            Assert.Equal(1.0, volume.GetValue().AsVolumeInCubicMeters(), 9);
            // Power is compared to only 6 places, a looser tolerance than the other quantities.
            Assert.Equal(1000.0, power.GetValue().AsPowerInWatts(), 6);
            Assert.Equal(16.0, current.GetValue().AsElectricCurrentInAmperes(), 9);

            m.Change(() =>
            {
                // ACTION_CHECK_ONLY reports that an update is needed, because 1 m differs from the
                // stored 3.048 m, but it does not write.
                Assert.Equal(PWUpdateResult.RESULT_UPDATE, length.SetValue(new Value(Length.FromMeters(1)), PWUpdateAction.ACTION_CHECK_ONLY));
                // A bare Double given to a Length parameter is refused with an ArgumentException
                // naming both kinds.
                var e = Assert.Throws<ArgumentException>(() => length.SetValue(new Value(2.0)));
                Assert.Contains("Length-type parameter, but your formula returns a Double", e.Message);
            });
            // Still 10 ft: neither the check-only call nor the refused write changed the
            // parameter.
            Assert.Equal(10.0, rawLength.AsDouble(), 9);
        }

        [Fact]
        public void ElementsResolveNamesPathsAndTypes()
        {
            // The folder is set up before the App starts, so its config goes into the temp folder.
            // Disposing the folder at the end restores the environment.
            using var folder = new ConfigFolder();
            var context = TestContext.WithApp();
            var m = new RevitModel();
            var wall = m.AddWall(10, "W-1");
            Guid shared = Guid.NewGuid();
            // A parameter with a known GUID lets GetSharedParameter look it up by that GUID's
            // string.
            m.Change(() => wall.AddParameter(new InternalDefinition("Fire Rating", SpecTypeId.String.Text, guid: shared)).Set("EI 60"));
            var element = new RvtElement(wall);

            Assert.Equal("W-1", element.GetFirstParameterByName("Mark").GetValue().ToString());
            Assert.Equal("W-1", element.GetBuiltInParameter("ALL_MODEL_MARK").GetValue().ToString());
            Assert.Equal("EI 60", element.GetSharedParameter(shared.ToString()).GetValue().ToString());
            Assert.Equal("Wall", element.GetAPIPropertyByName(wall, "Name").GetValue().ToString());
            Assert.Null(element.GetFirstParameterByName("Nothing"));

            // Each element gets a unit formatter set up from the document, so quantities print in
            // the document's units.
            IPWElement PWElement(Element e) => new PWElementFactory().CreateElement(new RvtElement(e), new RvtDbDoc(m.Doc, context.Logger).SetupUnitFormatter(), context);
            var pwElement = PWElement(wall);
            Value Eval(string text, IPWElement on = null) => new Parser.Formula(text).EvaluateForElement((IElement)(on ?? pwElement));
            // Type.Name reaches WallType through the wall's type id, and ProjectInfo.Author reads
            // the parameter added in the RevitModel constructor.
            Assert.Equal("Basic Wall 200 by Ada", Eval("Type.Name + \" by \" + ProjectInfo.Author").ToString());
            Assert.Equal("EI 60", Eval("[Fire Rating]").ToString());
            // 10 ft is 3048 mm.
            Assert.Equal("3048 mm", Eval("Length").ToString());
            // Evaluating those paths records project information and the wall type among the
            // element's source elements.
            Assert.Contains(pwElement.SourceElements, s => s.UniqueId == m.Doc.ProjectInformation.UniqueId);
            Assert.Contains(pwElement.SourceElements, s => s.UniqueId == m.WallType.UniqueId);

            // A path walks on through an id held by an object that is not an element.
            Assert.Equal((int)BuiltInCategory.OST_Walls, Eval("Category.Id.IntegerValue").AsObject());
            // Project information has no type.
            var e = Assert.Throws<ArgumentException>(() => Eval("Type.Name", PWElement(m.Doc.ProjectInformation)));
            Assert.Equal("Property name not recognised: Type.Name", e.Message);
        }

        [Fact]
        public void FormulasStoreKeepsFormulasInTheModel()
        {
            var m = new RevitModel();
            var factory = new PWFormulaFactory();
            // A second store over the same document reads what the first one wrote, so the
            // formulas live in the model and not in the store object.
            var store = new FormulasStore(m.Doc, factory);
            var formula = new PWFormula { Id = Guid.NewGuid(), CategoryText = "Walls", TargetProperty = "Mark", FormulaText = "\"W\"", Name = "marks" };
            store.AddFormula(formula);
            // Adding a formula whose Id is already stored throws.
            Assert.Throws<ArgumentException>(() => store.AddFormula(formula));

            formula.FormulaText = "\"X\"";
            store.UpdateFormula(formula);
            var read = new FormulasStore(m.Doc, factory).GetFormulas().Single();
            Assert.Equal((formula.Id, "Walls", "Mark", "\"X\"", "marks"), (read.Id, read.CategoryText, read.TargetProperty, read.FormulaText, read.Name));

            store.DeleteFormula(formula);
            Assert.Empty(new FormulasStore(m.Doc, factory).GetFormulas());
            // Deleting an already deleted formula throws InvalidOperationException, unlike the
            // ArgumentException for a duplicate add.
            Assert.Throws<InvalidOperationException>(() => store.DeleteFormula(formula));
        }

        [Fact]
        public void ASheetNumberIsWrittenInAReopenedModel()
        {
            var m = new RevitModel();
            // The sheet's UniqueId is used after reopening because the reopened file is a
            // different Document object.
            var sheet = m.Change(() => new ViewSheet(m.Doc, "A101", "Plans"));
            // Saving before Close makes the file at PathName hold the sheet.
            m.Doc.Save();
            m.Doc.Close();

            var reopened = m.App.OpenDocumentFile(m.Doc.PathName);
            var element = new RvtElement(reopened.GetElement(sheet.UniqueId));
            // The write needs an Editor on the reopened document, since m.Change still targets the
            // closed m.Doc.
            new RevitModel.Editor(reopened).Change(() => element.SetSheetNumber("A102"));
            Assert.Equal("A102", element.GetSheetNumber());
        }

        [Fact]
        public void RelationsAndVersionRoundTripAndChangesAreReported()
        {
            using var folder = new ConfigFolder();
            var context = TestContext.WithApp();
            var m = new RevitModel();
            var wall = m.AddWall(10);
            var doc = new RvtDbDoc(m.Doc, context.Logger);
            var f = Guid.NewGuid();

            // With no saved version there is nothing to compare against, so the result is null.
            Assert.Null(doc.GetChangedElements());
            doc.SaveElementFormulaMap(new[] { new ElementFormulaRelation("a", f, "b"), new ElementFormulaRelation("c", f, "d") });
            // The second save replaces the first map, so only one relation is read back.
            doc.SaveElementFormulaMap(new[] { new ElementFormulaRelation("a", f, "b") });
            // A fresh RvtDbDoc reads the map from the document, not from the first wrapper.
            var relation = Assert.Single(new RvtDbDoc(m.Doc, context.Logger).ReadElementFormulaMap());
            Assert.Equal(("a", f, "b"), (relation._sourceElementUniqueId, relation._formulaGuid, relation._targetElementUniqueId));

            m.Doc.Save();
            // The version is recorded after the save, so the wall made earlier is not reported as
            // modified.
            doc.SaveDocVersion();
            Assert.DoesNotContain(doc.GetChangedElements().ModifiedElementIds, id => id.Id == wall.Id.Value);
            // The length change and the new wall come after the saved version, so they appear as
            // modified and created.
            m.SetLength(wall, 12);
            var newWall = m.AddWall(3);
            var difference = doc.GetChangedElements();
            Assert.Contains(difference.ModifiedElementIds, id => id.Id == wall.Id.Value);
            Assert.Contains(difference.CreatedElementIds, id => id.Id == newWall.Id.Value);
        }

        [Fact]
        public void EnablerCreatesTheParameterFromTheBundledFileAndSwitchesOn()
        {
            using var folder = new ConfigFolder();
            var context = TestContext.WithApp();
            var m = new RevitModel();
            // A user file is set first to check that creating the parameter leaves the setting as
            // it was.
            m.App.SharedParametersFilename = "user.txt";
            var enabler = new RvtDbDoc(m.Doc, context.Logger).PWEnabler;

            Assert.False(enabler.IsPWSetUp());
            Assert.True(enabler.CreatePWEnabledParameter());
            Assert.Equal("user.txt", m.App.SharedParametersFilename);
            // After creation the parameter exists, but PropertyWizard stays off until SwitchPWOn.
            Assert.True(enabler.IsPWSetUp());
            Assert.False(enabler.IsPWEnabled());
            enabler.SwitchPWOn();
            Assert.True(enabler.IsPWEnabled());
        }

        [Fact]
        public void CategoriesByNameAndElementsByCategory()
        {
            using var folder = new ConfigFolder();
            var context = TestContext.WithApp();
            var m = new RevitModel();
            var doc = new RvtDbDoc(m.Doc, context.Logger);
            // GetCategory accepts the built-in enum name, the English name and a French name.
            Assert.Equal(BuiltInCategory.OST_Walls, doc.GetCategory("OST_Walls").BuiltInCategory());
            Assert.Equal(BuiltInCategory.OST_Walls, doc.GetCategory("Walls").BuiltInCategory());
            Assert.Equal(BuiltInCategory.OST_Walls, doc.GetCategory("Murs").BuiltInCategory());
            Assert.False(doc.CategoryExists("Unknown"));
            Assert.Contains("Views", doc.GetCategoryNames());
            // Views is among the listed names and Door Tags is not.
            Assert.DoesNotContain("Door Tags", doc.GetCategoryNames());

            m.Change(() => { new View(m.Doc, "Level 1"); new View(m.Doc, "Template", isTemplate: true); });
            // The view template is skipped, so only Level 1 comes back for Views.
            Assert.Equal("Level 1", doc.GetElementsByCategory("Views", false).Single().GetElementAsObject() is View v ? v.Name : null);
            m.AddWall(1);
            // The single wall is found with either flag.
            Assert.Single(doc.GetElementsByCategory("Walls", false));
            Assert.Single(doc.GetElementsByCategory("Walls", true));
        }

        [Fact]
        public void TriggersAreAddedOnceAndTheUpdaterStopsAtTheLicenceCheck()
        {
            using var session = new RevitSession();
            var app = session.App;
            // Logging is switched on and marked as chosen, so the updater's messages reach the
            // Message event collected in traces.
            app._logger.Config.LoggingEnabled = true;
            app._logger.Config.LoggingChoiceSet = true;
            var traces = new List<string>();
            app._logger.Message += (s, e) => traces.Add(e.Message);

            var m = new RevitModel();
            var wall = m.AddWall(10);
            var triggers = new TriggerManager(session.DbDoc(m.Doc), session.Context);
            triggers.AddTriggersForFormula(new PWFormula { Id = Guid.NewGuid(), CategoryText = "Walls", TargetProperty = "Mark", FormulaText = "1" });
            triggers.AddTriggersForFormula(new PWFormula { Id = Guid.NewGuid(), CategoryText = "Walls", TargetProperty = "Comments", FormulaText = "2" });
            // Each formula adds one category trigger, counted by TestContext, so two formulas give
            // 2.
            Assert.Equal(2, session.Context.TriggersAdded);

            // Signed out, the updater stops at its entitlement check, so the length change is
            // logged as not entitled and Starting never appears.
            Application.SignOut();
            m.SetLength(wall, 11);
            Assert.Contains("PMUpdater.Execute: Not entitled: FunctionalityNone", traces);
            Assert.DoesNotContain("PMUpdater.Execute: Starting", traces);

            // Signed in again, the next edit gets past the check and the updater starts.
            Application.SignIn("someone");
            m.SetLength(wall, 12);
            Assert.Contains("PMUpdater.Execute: Starting", traces);
        }
    }
}
