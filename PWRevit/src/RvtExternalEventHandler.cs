using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using IPropertyWizard;

namespace PWRevit
{
    /// <summary>
    /// Runs through a list of ITaskManagers, and runs the top one.
    /// </summary>
    internal class RvtExternalEventHandler : IExternalEventHandler
    {
        /// <summary>
        /// Is this functioning?
        /// </summary>
        internal bool Idle { get; set; } = true;

        /// <summary>
        /// List of TaskManagers waiting for a chance to execute.
        /// </summary>
        private readonly List<ITaskManager> _taskManagers = new List<ITaskManager>();

        /// <summary>
        /// Not read or written by the code here.
        /// </summary>
        private int step;

        private readonly RvtContext _context;

        public RvtExternalEventHandler(RvtContext context)
        {
            _context = context;
        }

        private int _exceptionCount;

        /// <summary>
        /// Run a task on a TaskManager.
        /// </summary>
        /// <param name="app"></param>
        /// Revit application
        public void Execute(UIApplication app)
        {
            try
            {
                if (_taskManagers.Count > 0)
                {
                    // Only the first manager runs per event; a manager that isn't done stays first
                    // and runs again on the next event.
                    var taskMgr = _taskManagers.First();
                    taskMgr.Execute(out var done);
                    if (done)
                        _taskManagers.Remove(taskMgr);

                    // Don't remove this item!
                    if (_taskManagers.Count == 0)
                        _context.StopProcessingTasks();
                }

                Idle = true;
            }
            catch (Exception exc)
            {
                // Only the first 19 exceptions are logged, to keep a repeating failure from
                // flooding the log. Idle is not reset to true on this path.
                if (++_exceptionCount < 20)
                    _context.Logger.ReportExceptionSilent(exc);
            }
        }

        /// <summary>
        /// Simple getter
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            return "PropertyWizard ExternalEventHandler";
        }

        /// <summary>
        /// Add a TaskManager to the end of the list of TaskManagers.
        /// </summary>
        /// <param name="taskManager"></param>
        internal void AddTaskManager(ITaskManager taskManager)
        {
            // Duplicates are ignored so a manager can't be queued twice.
            if (!_taskManagers.Contains(taskManager))
                _taskManagers.Add(taskManager);
        }

        /// <summary>
        /// Remove a Task Manager from the list.
        /// </summary>
        /// <param name="taskManager"></param>
        internal void RemoveTaskManager(ITaskManager taskManager)
        {
            if (_taskManagers.Contains(taskManager))
                _taskManagers.Remove(taskManager);
        }
    }
}
