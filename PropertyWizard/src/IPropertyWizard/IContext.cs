/*
 * Services and hooks the host program gives the core. PWCommandManager takes its task dialogs,
 * formula factory and window owner from here. App, Logger, CommandManager, FormulaFactory and
 * Updater can also be set, while the dialog factory, window helper, login state and version string
 * are read-only. Updater triggers can be added for a category name, a list of element ids, or
 * project info, each for either an add or a modify change.
 */
using System.Collections.Generic;

namespace IPropertyWizard
{
    /// <summary>
    /// What the host program gives the core: its logger, dialogs, window owner, triggers and the
    /// pump that runs queued tasks.
    /// </summary>
    public interface IContext
    {
        IApp App { get; set; }
        ITaskDialogFactory TaskDialogFactory { get; }
        ILogger Logger { get; set; }
        ICommandManager CommandManager { get; set; }
        IFormulaFactory FormulaFactory { get; set; }
        bool IsLoggedIn { get; }
        IRvtUpdater Updater { get; set; }
        IWindowHelper WindowHelper { get; }
        string RevitVersionString { get; }
        void CreateRibbon();
        void RegisterWarnings();
        void PostWarning(IRvtDbDoc dbDoc, IRvtElement element);
        void RefreshProjectBrowser();
        void AddTrigger(IRvtDbDoc rvtDoc, string categoryName, RvtUpdaterChangeType changeType);
        void AddTrigger(IRvtDbDoc rvtDoc, IEnumerable<IRvtElementId> elements, RvtUpdaterChangeType changeType);
        void AddProjectInfoTrigger(IRvtDbDoc rvtDoc, RvtUpdaterChangeType changeType);
        void StartProcessingTasks();
        void StopProcessingTasks();
        void AddTaskManager(ITaskManager taskManager);
        void RemoveTaskManager(ITaskManager taskManager);
    }
}
