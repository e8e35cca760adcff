// Stand-in for MvvmLight's GalaSoft.MvvmLight.Command.RelayCommand (MvvmLight is served by no registry),
// written from its callers. WPF re-queries CanExecute through CommandManager, as MvvmLight does for WPF.
using System;
using System.Windows.Input;

namespace GalaSoft.MvvmLight.Command
{
    public class RelayCommand : ICommand
    {
        #region Private Members

        private readonly Action _execute;
        private readonly Func<bool> _canExecute;
        private EventHandler _canExecuteChanged;

        #endregion

        #region Constructors

        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// No null check on execute here; MvvmLight throws ArgumentNullException.
        /// </summary>
        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion

        #region ICommand

        public event EventHandler CanExecuteChanged
        {
            add
            {
                _canExecuteChanged += value;
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                _canExecuteChanged -= value;
                CommandManager.RequerySuggested -= value;
            }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        /// <summary>
        /// Runs the action without checking CanExecute; MvvmLight does nothing when CanExecute is
        /// false.
        /// </summary>
        public void Execute(object parameter)
        {
            _execute();
        }

        #endregion

        #region Methods

        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = _canExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion
    }
}
