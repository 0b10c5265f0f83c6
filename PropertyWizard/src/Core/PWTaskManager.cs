/*
 * Holds three collections of pending tasks and runs at most one task per Execute call. Minor tasks
 * go first, in arrival order. Transaction tasks follow, in arrival order, only while the supplied
 * predicate returns true. Major tasks run last, newest first.
 */
using System;
using System.Collections.Generic;
using IPropertyWizard;

namespace PropertyWizard.Core
{
    public class PWTaskManager : ITaskManager
    {
        /// <summary>
        /// Called again on every Execute, so whether transaction tasks may run can change from one
        /// step to the next.
        /// </summary>
        private readonly Func<bool> _includeTransactions;

        public PWTaskManager(Func<bool> includeTransactions)
        {
            _includeTransactions = includeTransactions;
        }

        #region ITaskManager Members

        /// <summary>
        /// A stack, so the most recently added major task is the first to run.
        /// </summary>
        readonly Stack<ITask> _majorTasks = new Stack<ITask>();
        readonly Queue<ITask> _minorTasks = new Queue<ITask>();
        readonly Queue<ITask> _transactionTasks = new Queue<ITask>();

        internal void AddMajorTask(ITask task)
        {
            _majorTasks.Push(task);
        }

        internal void AddMinorTask(ITask task)
        {
            _minorTasks.Enqueue(task);
        }

        internal void AddTransactionTask(ITask task)
        {
            _transactionTasks.Enqueue(task);
        }

        public void Execute(out bool finished)
        {
            if (_minorTasks.Count > 0)
            {
                var minorTask = _minorTasks.Dequeue();
                minorTask.Execute();
            }
            else if (_includeTransactions() && _transactionTasks.Count > 0)
            {
                var transTask = _transactionTasks.Dequeue();
                transTask.Execute();
            }
            else if (_majorTasks.Count > 0)
            {
                var majorTask = _majorTasks.Pop();
                majorTask.Execute();
            }
            // Checked after the step, so the call that runs the last task already returns true.
            // Queued transaction tasks keep it false even while the predicate is false.
            finished = _minorTasks.Count == 0 && _transactionTasks.Count == 0 && _majorTasks.Count == 0;
        }

        /// <summary>
        /// Discards every pending task without running it.
        /// </summary>
        internal void Clear()
        {
            _minorTasks.Clear();
            _majorTasks.Clear();
            _transactionTasks.Clear();
        }

        #endregion
    }
}
