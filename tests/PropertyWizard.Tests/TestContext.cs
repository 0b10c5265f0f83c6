/*
 * Test support for the core. ConfigFolder redirects the per-user data and temp folders to a
 * throwaway directory, and ScriptedDialogs answers task dialogs from a queue. TestContext
 * implements IContext so an App can start without Revit's UI. WithApp builds the context, hands it
 * to a new App, copies the App's logger, command manager and formula factory back, and then starts
 * the App. Work the core queues through AddTaskManager runs only when a test calls RunTasks, and
 * parallel runs are off because the environment and App.ThisApp are process-wide.
 */
using IPropertyWizard;
using PropertyWizard.Core;
using Xunit;

// The tests share the process's environment (config folders) and App.ThisApp.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PropertyWizard.Tests
{
    /// <summary>
    /// Points the per-user config folders at a fresh temp folder for one test.
    /// </summary>
    public class ConfigFolder : IDisposable
    {
        /// <summary>
        /// The previous values are captured at construction, before the constructor body changes
        /// them. Dispose then puts them back, and a null value unsets the variable.
        /// </summary>
        private readonly string _oldData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string _oldTemp = Environment.GetEnvironmentVariable("TMPDIR");
        /// <summary>
        /// Each instance gets its own new temp directory, created when the object is made.
        /// </summary>
        public string Root { get; } = Directory.CreateTempSubdirectory("pwtest").FullName;
        public string DataFolder => Path.Combine(Root, "data", "SOLNEREX");
        public string TempFolder => Path.Combine(Root, "tmp");

        public ConfigFolder()
        {
            Directory.CreateDirectory(DataFolder);
            Directory.CreateDirectory(TempFolder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            Environment.SetEnvironmentVariable("TMPDIR", TempFolder + "/");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _oldData);
            Environment.SetEnvironmentVariable("TMPDIR", _oldTemp);
            // Removes the whole tree recursively, including anything the App wrote there.
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// Task dialog that prints nothing and answers from a queue (Close when it is empty).
    /// </summary>
    public class ScriptedDialogs : ITaskDialogFactory
    {
        public Queue<RvtTaskDialogResult> Answers { get; } = new Queue<RvtTaskDialogResult>();
        public List<string> Shown { get; } = new List<string>();

        public ITaskDialog NewTaskDialog(string title) => new Dialog(this);

        private class Dialog : ITaskDialog
        {
            private readonly ScriptedDialogs _owner;
            public Dialog(ScriptedDialogs owner) { _owner = owner; }
            public string MainInstruction { get; set; }
            public string MainContent { get; set; }
            public string FooterText { get; set; }
            /// <summary>
            /// Default button, common buttons and command links are ignored; only the texts and the
            /// queued answer matter.
            /// </summary>
            public RvtTaskDialogResult DefaultButton { set { } }
            public RvtTaskDialogCommonButtons CommonButtons { set { } }
            public void AddCommandLink(RvtTaskDialogCommandLinkId id, string mainContent) { }
            public RvtTaskDialogResult Show()
            {
                // Records the instruction and the content joined by a newline, for later asserts.
                _owner.Shown.Add(MainInstruction + "\n" + MainContent);
                // With an empty queue every dialog answers Close.
                return _owner.Answers.Count > 0 ? _owner.Answers.Dequeue() : RvtTaskDialogResult.Close;
            }
        }
    }

    /// <summary>
    /// The host's side of the core for tests: triggers go to Inner when given, and queued task
    /// managers are run by RunTasks, as the external event handler runs them in Revit.
    /// </summary>
    public class TestContext : IContext
    {
        /// <summary>
        /// When set, triggers are forwarded here; RevitSession sets it to its RvtContext.
        /// </summary>
        public IContext Inner { get; set; }
        public List<ITaskManager> TaskManagers { get; } = new List<ITaskManager>();
        public ScriptedDialogs Dialogs { get; } = new ScriptedDialogs();
        public List<IRvtElement> Warnings { get; } = new List<IRvtElement>();
        /// <summary>
        /// IsLoggedIn reads this, and it defaults to true.
        /// </summary>
        public bool LoggedIn { get; set; } = true;

        public IApp App { get; set; }
        public ITaskDialogFactory TaskDialogFactory { get; set; }
        public ILogger Logger { get; set; }
        public ICommandManager CommandManager { get; set; }
        public IFormulaFactory FormulaFactory { get; set; }
        public bool IsLoggedIn => LoggedIn;
        public IRvtUpdater Updater { get; set; }
        public IWindowHelper WindowHelper => null;
        public string RevitVersionString => "Test";

        public void CreateRibbon() { }
        public void RegisterWarnings() { }
        public void PostWarning(IRvtDbDoc dbDoc, IRvtElement element) => Warnings.Add(element);
        public void RefreshProjectBrowser() { }
        public int TriggersAdded { get; private set; }
        /// <summary>
        /// Counts each category trigger, then forwards it to Inner if one is set. Without Inner the
        /// trigger is only counted.
        /// </summary>
        public void AddTrigger(IRvtDbDoc rvtDoc, string categoryName, RvtUpdaterChangeType changeType)
        {
            TriggersAdded++;
            Inner?.AddTrigger(rvtDoc, categoryName, changeType);
        }
        /// <summary>
        /// Element and project-information triggers are forwarded but not counted.
        /// </summary>
        public void AddTrigger(IRvtDbDoc rvtDoc, IEnumerable<IRvtElementId> elements, RvtUpdaterChangeType changeType) => Inner?.AddTrigger(rvtDoc, elements, changeType);
        public void AddProjectInfoTrigger(IRvtDbDoc rvtDoc, RvtUpdaterChangeType changeType) => Inner?.AddProjectInfoTrigger(rvtDoc, changeType);
        public void StartProcessingTasks() { }
        public void StopProcessingTasks() { }
        /// <summary>
        /// A manager already queued is not added twice.
        /// </summary>
        public void AddTaskManager(ITaskManager taskManager) { if (!TaskManagers.Contains(taskManager)) TaskManagers.Add(taskManager); }
        public void RemoveTaskManager(ITaskManager taskManager) => TaskManagers.Remove(taskManager);

        /// <summary>
        /// Always runs the first queued manager and removes it only once it reports finished, so
        /// one manager completes before the next starts. Managers queued during a run are picked up
        /// too. The test fails after 10000 steps, so a queue that never drains cannot hang it.
        /// </summary>
        public void RunTasks()
        {
            for (int step = 0; TaskManagers.Count > 0; step++)
            {
                Assert.True(step < 10000, "the queued tasks never finish");
                var manager = TaskManagers[0];
                manager.Execute(out bool finished);
                if (finished) TaskManagers.Remove(manager);
            }
        }

        /// <summary>
        /// A started App over this context, its config in the given folder.
        /// </summary>
        public static TestContext WithApp()
        {
            var context = new TestContext();
            // Dialogs go to the scripted queue, so tests can read what was shown and choose the
            // answers.
            context.TaskDialogFactory = context.Dialogs;
            var app = new App(context);
            // The App's own logger, command manager and formula factory are copied back, so the
            // context and the App share them.
            context.Logger = app.Logger;
            context.CommandManager = app.CommandManager;
            context.FormulaFactory = app.FormulaFactory;
            // The test fails here unless startup reports success.
            Assert.True(app.OnStartup());
            return context;
        }
    }
}
