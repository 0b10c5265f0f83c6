using System;
using System.Windows.Input;

namespace PropertyWizard.UI
{
    /// <summary>
    /// This class allows delegating the commanding
    /// logic to methods passed as parameters,
    /// and enables a View to bind commands to objects
    /// that are not part of the element tree.
    /// </summary>
    internal class DelegateCommand : ICommand
    {
        private readonly Action _action;
        private readonly Func<bool> _canExecuteFunc;

        #region Constructors

        public DelegateCommand()
        {
        }

        public DelegateCommand(Action action)
        {
            _action = action;
        }

        public DelegateCommand(Action action, Func<bool> func)
        {
            _action = action;
            _canExecuteFunc = func;
        }

        #endregion

        /// <summary>
        /// WPF re-reads CanExecute only when this event fires, so call it whenever the predicate's
        /// result may change.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// The command parameter is ignored; use DelegateCommandWithObject when the bound
        /// CommandParameter is needed.
        /// </summary>
        public void Execute(object parameter)
        {
            _action();
        }

        /// <summary>
        /// Without a predicate the command is always executable.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (_canExecuteFunc != null) {
                return _canExecuteFunc();
            }
            return true;
        }

        public event EventHandler CanExecuteChanged;
    }
}
