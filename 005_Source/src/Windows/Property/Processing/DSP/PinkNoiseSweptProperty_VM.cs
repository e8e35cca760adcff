/*
 * Backs the property panel of a swept pink-noise generator block. Level, frequency, sweep range,
 * step, dwell and repeat settings bind to fixed ECM parameter positions. A single integer command
 * parameter, wrapped in SweepCommand, carries the sweep state. Three lazily built RelayCommands
 * read that state to decide what the start, stop and pause/resume buttons may do, and write new
 * command values into it when run. An observer on SweepCommand.Value raises CanExecuteChanged on
 * whichever commands exist, so the buttons follow the state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;

using Elsalix.Rooster.Model;

using Elsalix.VelveTia.MVVM;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property;

using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    public class PinkNoiseSweptProperty_VM : BaseDSPBlockProperty_VM
    {
        #region Member Variables
        /// <summary>
        /// Positions in the block's ECM parameter group. Here level is 0 and mute is 1, as in the
        /// simple pink-noise and sine blocks.
        /// </summary>
        private const int _levelECMIndex = 0;
        private const int _muteECMIndex = 1;
        private const int _frequencyECMIndex = 2;
        private const int _frquencyStartECMIndex = 3;
        private const int _frequencyStopECMIndex = 4;
        private const int _frequencyStepsECMIndex = 5;
        private const int _dwellECMIndex = 6;
        private const int _repeatECMIndex = 7;
        private const int _commandECMIndex = 8;

        /// <summary>
        /// Meter group entries: 0 is the output level meter, and 1 feeds the current sweep
        /// frequency meter.
        /// </summary>
        private const int _outputMeterIndex = 0;
        private const int _currentSweepFreqMeterIndex = 1;


        /// <summary>
        /// Set up at the end of the constructor, once SweepCommand exists.
        /// </summary>
        PropertyObserver<Int_VM> _sweepCommandObserver;

        //pauseResume Command Can's are maintained here to ensure the Start and Stop Can;s are also calculated
        //since we only have one button for both
        private RelayCommand _startSweepCommand;
        private RelayCommand _stopSweepCommand;
        private RelayCommand _pauseResumeSweepCommand;
        #endregion

        #region Propertes
        public SystemLevel_VM Gain { get; private set; }
        public SystemLevel_VM Frequency { get; private set; }
        public SystemLevel_VM FrequencyStart { get; private set; }
        public SystemLevel_VM FrequencyStop { get; private set; }
        public SystemLevel_VM FrequencySteps { get; private set; }
        public SystemLevel_VM DwellTime { get; private set; }
        public SystemLevel_VM CurrentFrequency { get; private set; }
        public Bool_VM Repeat { get; private set; }
        public Int_VM SweepCommand { get; private set; }
        public StandardMeter_VM Meter { get; private set; }

        public FreqMeter_VM FrequencyMeter { get; private set; }

        /// <summary>
        /// Built on first read and then reused; until then, updateSweepCommand skips it through the
        /// null-conditional call.
        /// </summary>
        public ICommand StartSweep
        {
            get
            {
                if (this._startSweepCommand == null)
                {
                    this._startSweepCommand = new RelayCommand(
                        () => doStartSweep(),
                        () => canStartSweep()
                    );
                }

                return this._startSweepCommand;
            }
        }
        /// <summary>
        /// Writing SweepCommand.Value fires the observer set up in the constructor, which refreshes
        /// all three buttons.
        /// </summary>
        private void doStartSweep() { SweepCommand.Value = (int)PINK_SWEPT_COMMANDS.START; }
        /// <summary>
        /// Start is allowed only while the host is connected and the last command value is STOP;
        /// any other value, including PAUSE, disables it.
        /// </summary>
        private bool canStartSweep()
        {
            if (false == VMLocator.MainStatic.IsHostConnected)
            {
              return false;
            }

            Boolean returnValue = false;
            if (SweepCommand.Value == (int)PINK_SWEPT_COMMANDS.STOP)
                returnValue = true;
            return returnValue;
        }

        public ICommand StopSweep
        {
            get
            {
                if (this._stopSweepCommand == null)
                {
                    this._stopSweepCommand = new RelayCommand(
                        () => doStopSweep(),
                        () => canStopSweep()
                    );
                }

                return this._stopSweepCommand;
            }
        }
        private void doStopSweep() { SweepCommand.Value = (int)PINK_SWEPT_COMMANDS.STOP; }
        /// <summary>
        /// The opposite of canStartSweep while connected: Stop is allowed for every value except
        /// STOP.
        /// </summary>
        private bool canStopSweep()
        {
            if (false == VMLocator.MainStatic.IsHostConnected)
            {
              return false;
            }

            Boolean returnValue = true;
            if (SweepCommand.Value == (int)PINK_SWEPT_COMMANDS.STOP)
                returnValue = false;
            return returnValue;
        }

        public ICommand PauseResumeSweep
        {
            get
            {
                //This is really two buttons on the UI in one, togeling between pause and resume
                //so there is only one Command here.
                //But the actual Can's (that control the buttons) need to reflect both commands
                //so that his one button can properly track the Can's of the underlying "two" commands
                if (this._pauseResumeSweepCommand == null)
                {
                    this._pauseResumeSweepCommand = new RelayCommand(
                        () => doPauseResumeSweep(),
                        () => canPauseResumeSweep()
                    );
                }

                return this._pauseResumeSweepCommand;
            }
        }
        private void doPauseResumeSweep()
        {
            //The goal here is to only update the SweepCommand, canStopSweep and canStartSweep can stay 
            //up to date simply because we're detecting changes in Can's via RaiseCanExecutesChangedQuery

            switch ((PINK_SWEPT_COMMANDS)SweepCommand.Value)
            {
                case PINK_SWEPT_COMMANDS.START:
                    SweepCommand.Value = (int)PINK_SWEPT_COMMANDS.PAUSE;
                    break;
                case PINK_SWEPT_COMMANDS.STOP:
                    SweepCommand.Value = (int)PINK_SWEPT_COMMANDS.PAUSE;
                    break;
                case PINK_SWEPT_COMMANDS.PAUSE:
                    SweepCommand.Value = (int)PINK_SWEPT_COMMANDS.RESUME;
                    break;
                case PINK_SWEPT_COMMANDS.RESUME:
                    SweepCommand.Value = (int)PINK_SWEPT_COMMANDS.PAUSE;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Same rule as canStopSweep: available whenever the host is connected and the value is
        /// anything but STOP, so paused and resumed states both keep the button enabled.
        /// </summary>
        private bool canPauseResumeSweep() 
        {
            if (false == VMLocator.MainStatic.IsHostConnected)
            {
              return false;
            }

            Boolean returnValue = true;
            if (SweepCommand.Value == (int)PINK_SWEPT_COMMANDS.STOP)
                returnValue = false;
            return returnValue;
        }
        #endregion

        public PinkNoiseSweptProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            // Every setting wraps one ECM parameter by its index constant. FrequencySteps is given
            // no unit, and DwellTime is the only one given MSEC and SEC in the later unit slots.
            this.Gain = new SystemLevel_VM(this._paramGroupECM[_levelECMIndex], SYSTEMLEVEL_UNITS.DBR, 0, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL, null);
            this.Frequency = new SystemLevel_VM(this._paramGroupECM[_frequencyECMIndex], SYSTEMLEVEL_UNITS.HZ, 0, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL, null);
            this.FrequencyStart = new SystemLevel_VM(this._paramGroupECM[_frquencyStartECMIndex], SYSTEMLEVEL_UNITS.HZ, 0, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL, null);
            this.FrequencyStop = new SystemLevel_VM(this._paramGroupECM[_frequencyStopECMIndex], SYSTEMLEVEL_UNITS.HZ, 0, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL, null);
            this.FrequencySteps = new SystemLevel_VM(this._paramGroupECM[_frequencyStepsECMIndex], SYSTEMLEVEL_UNITS.DEFAULT, 0, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL, null);
            this.DwellTime = new SystemLevel_VM(this._paramGroupECM[_dwellECMIndex], SYSTEMLEVEL_UNITS.MSEC, 0, SYSTEMLEVEL_UNITS.MSEC, SYSTEMLEVEL_UNITS.SEC, SystemLevelOffsetMode.NORMAL, null);
            // Repeat and SweepCommand use Bool_VM and Int_VM rather than SystemLevel_VM.
            // SweepCommand must exist before the observer below is attached to it.
            this.Repeat = new Bool_VM(this._paramGroupECM[_repeatECMIndex]);
            this.SweepCommand = new Int_VM(_paramGroupECM[_commandECMIndex]);

            this.Meter = new StandardMeter_VM(this._meterGroup[_outputMeterIndex]);
            this.FrequencyMeter = new FreqMeter_VM(this._meterGroup[_currentSweepFreqMeterIndex]);

            //These are the parameters on the ECM side that allow us to control the (off,on,pre) state of the block
            this.SetupBlockStateCheckbox(this._paramGroupECM[_muteECMIndex], BLOCK_STATE_CHECKBOX_TYPE.MUTE, BlockVM.Output.NodeGroups[0].Nodes[0]);


            // Attached last, after SweepCommand is created, so every later change of its Value
            // reaches updateSweepCommand.
            this._sweepCommandObserver = new PropertyObserver<Int_VM>(this.SweepCommand)
            .RegisterHandler(n => n.Value, n =>
            {
                updateSweepCommand(n.Value);
            }
            );
        }

        

        /// <summary>
        /// Shows or hides both meters together; they cannot be toggled separately here.
        /// </summary>
        public void EnableMeters(bool enabled)
        {
            Meter.IsVisible = enabled;
            FrequencyMeter.IsVisible = enabled;
        }

        /// <summary>
        /// Raises CanExecuteChanged on each command already built, so bound buttons call the
        /// can-methods above, which read SweepCommand.Value directly. Commands that have not been
        /// read yet are null and are skipped.
        /// </summary>
        private void updateSweepCommand(int value)
        {
            //Can's must be manually updated for this RelayCommand
            this._pauseResumeSweepCommand?.RaiseCanExecuteChanged();
            this._stopSweepCommand?.RaiseCanExecuteChanged();
            this._startSweepCommand?.RaiseCanExecuteChanged();
        }
    }
}
