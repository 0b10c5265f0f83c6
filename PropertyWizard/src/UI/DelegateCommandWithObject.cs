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
    internal class DelegateCommandWithObject : ICommand
    {
        private readonly Action<object> _action;
        private readonly Func<object, bool> _canExecuteFunc;

        #region Constructors

        public DelegateCommandWithObject()
        {
        }

        public DelegateCommandWithObject(Action<object> action)
        {
            _action = action;
        }

        public DelegateCommandWithObject(Action<object> action, Func<object, bool> func)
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
        /// Passes the bound CommandParameter through, which is null when the view sets none.
        /// </summary>
        public void Execute(object parameter)
        {
            _action(parameter);
        }

        /// <summary>
        /// The predicate gets the same parameter as Execute; without a predicate the command is
        /// always executable.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (_canExecuteFunc != null) {
                return _canExecuteFunc(parameter);
            }
            return true;
        }

        public event EventHandler CanExecuteChanged;
    }
}
