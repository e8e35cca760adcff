/*
 * Wraps a parameter as a fire-and-forget WPF command. Executing the command writes 1 to the
 * parameter's RealValue. Whether the command can run is decided fresh on each query: Can is reset
 * to true, the OnCanCommandQuery subscribers may lower it, and the result is returned.
 */
using Elsalix.Rooster.Model;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
    /// <summary>
    /// Allows remotely sending commands to the DSP.  These commands
    /// are fire and forget.
    /// </summary>
    public class Command_VM : Controllable_VM
    {
        /// <summary>
        /// Subscribers veto execution by setting sender.Can to false. If several are attached,
        /// whatever value Can holds after all of them have run is the answer.
        /// </summary>
        public delegate void CanCommandQuery(Command_VM sender);
        public event CanCommandQuery OnCanCommandQuery;

        private Parameter _parameter;

        public Command_VM(Parameter parameter)
            : base(parameter)
        {
            _parameter = parameter;
        }

        private RelayCommand _command;
        public ICommand Command
        {
            get
            {
                // The RelayCommand is created on first access and reused for every later access.
                return _command
                    ?? (_command = new RelayCommand(() => doCommand(), () => canCommand()));
            }
        }

        private void doCommand()
        {
            // the command itself is pretty simple since ECM
            // is designed around this
            if (null != _parameter)
            {
                // Each execution writes the same value 1, so the write itself carries no data
                // beyond the trigger.
                _parameter.RealValue = 1;
            }
        }

        private bool _can = true;
        private bool canCommand()
        {
            // Reset first so that a veto from an earlier query does not stick once the subscribers
            // stop lowering it.
            Can = true;

            if (null != OnCanCommandQuery)
            {
                OnCanCommandQuery(this);
            }

            return Can;
        }

        public bool Can
        {
            get
            {
                return _can;
            }
            set
            {
                if (value != _can)
                {
                    _can = value;
                }
            }
        }
    }
}
