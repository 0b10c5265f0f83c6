using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using IPropertyWizard;
using PropertyWizard.Core;
using PWRevit;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace PropertyWizard.Tests
{
    /// <summary>
    /// What PWRvtExtApp.OnStartup joins, less the ribbon icons and the DispatcherTimer, which
    /// can't load here: the App, the document events, the updater and its triggers, a signed-in
    /// user. Queued work runs through RunTasks, as the external event runs it in Revit.
    /// </summary>
    public class RevitSession : IDisposable
    {
        private readonly ConfigFolder _folder = new ConfigFolder();
        private readonly EventManager _events;
        private readonly UIControlledApplication _uiApp;
        private readonly RvtUpdater _updater;

        public Application RevitApp { get; } = new Application();
        public TestContext Context { get; }
        public App App => App.ThisApp;

        public RevitSession()
        {
            Context = TestContext.WithApp();
            // RvtContext's constructor makes its WPF window helper, which can't load here.
            var rvtContext = (RvtContext)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(RvtContext));
            rvtContext.Logger = Context.Logger;
            _uiApp = new UIControlledApplication(RevitApp, new AddInId(Guid.NewGuid()));
            _updater = RvtUpdater.RegisterUpdater(_uiApp.ActiveAddInId, App, Context.Logger);
            rvtContext.Updater = _updater;
            Context.Updater = _updater;
            Context.Inner = rvtContext;
            _events = new EventManager(App);
            _events.RegisterEvents(_uiApp, Context.Logger, App.Config);
            Application.SignIn("someone");
        }

        public RvtDbDoc DbDoc(Document doc) => new RvtDbDoc(doc, Context.Logger);

        public PWDocument PWDoc(Document doc) => App.GetPWDocument(DbDoc(doc));

        /// <summary>
        /// A new model with PropertyWizard switched on, seen by the App through DocumentCreated.
        /// </summary>
        public RevitModel SwitchedOnModel()
        {
            var model = new RevitModel(RevitApp);
            RevitApp.SharedParametersFilename = "";
            var enabler = DbDoc(model.Doc).PWEnabler;
            enabler.CreatePWEnabledParameter();
            enabler.SwitchPWOn();
            PWDoc(model.Doc).SwitchedOn();
            return model;
        }

        public IFormula AddFormula(Document doc, string category, string target, string text)
        {
            IFormula formula = Context.FormulaFactory.CreateFormula();
            formula.Id = Guid.NewGuid();
            formula.CategoryText = category;
            formula.TargetProperty = target;
            formula.FormulaText = text;
            PWDoc(doc).AddFormula(formula);
            return formula;
        }

        public void RunTasks() => Context.RunTasks();

        public void Dispose()
        {
            Application.SignOut();
            _events.UnregisterEvents(_uiApp, Context.Logger, App.Config);
            _updater.UnregisterUpdater();
            _folder.Dispose();
        }
    }
}
