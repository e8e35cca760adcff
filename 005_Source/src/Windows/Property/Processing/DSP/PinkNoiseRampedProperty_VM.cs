/*
 * Drives a ramped pink-noise generator block from its property panel. Level and ramp settings and
 * five command wrappers are bound to fixed positions in the block's ECM parameter group. The
 * current amplitude and block mode are read from the SSP group. An observer copies the SSP mode
 * parameter into CurrentBlockMode, whose setter asks WPF to requery commands. Each command's
 * can-query handler then disables buttons that do not fit the current mode, or that cannot run
 * while the host is disconnected.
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
    public class PinkNoiseRampedProperty_VM : BaseDSPBlockProperty_VM
    {
        #region Member Variables
        /// <summary>
        /// Positions in the ECM parameter group supplied by the base class. Each must match the
        /// block's parameter layout, since every binding below indexes by these constants.
        /// </summary>
        private const int _muteECMIndex = 0;
        private const int _minAmplitudeECMIndex = 1;
        private const int _maxAmplitudeECMIndex = 2;
        private const int _rampTimeECMIndex = 3;
        private const int _upCommandECMIndex = 4;
        private const int _downCommandECMIndex = 5;
        private const int _pauseCommandECMIndex = 6;
        private const int _goToMinCommandECMIndex = 7;
        private const int _goToMaxCommandECMIndex = 8;

        /// <summary>
        /// These two index the SSP group rather than the ECM group, so they are read separately
        /// from the settings above.
        /// </summary>
        private const int _currentAmplitudeSSPIndex = 9;
        private const int _currentBlockModeSSPIndex = 10;

        private const int _outputMeterIndex = 0;

        private Parameter _currentBlockModeParameter;
        private PropertyObserver<Parameter> _observerCurrentBlockMode;

        /// <summary>
        /// Backing field. The constructor seeds it with AT_MIN before reading the parameter, so a
        /// parameter value of AT_MIN raises no change notification at start.
        /// </summary>
        private PINK_RAMPED_MODES _currentBlockMode;
        #endregion

        #region Properites
        public SystemLevel_VM MinAmplitude { get; private set; }
        public SystemLevel_VM MaxAmplitude { get; private set; }
        public SystemLevel_VM RampTime { get; private set; }
        public SystemLevel_VM CurrentAmplitude { get; private set; }

        //Command_VM and not ICommand simply because all I need Rooster to do is update a local Value
        //the actual controlling of the correct command is handled in the setup of that Command_VM
        public Command_VM UpCommand { get; private set; }
        public Command_VM DownCommand { get; private set; }
        public Command_VM PauseCommand { get; private set; }
        public Command_VM GoToMaxCommand { get; private set; }
        public Command_VM GoToMinCommand { get; private set; }

        public StandardMeter_VM Meter { get; private set; }

        /// <summary>
        /// Exposes the shared main view model, the same object each can-query handler checks for
        /// IsHostConnected.
        /// </summary>
        public Framework_VM Framework { get; private set; }

        //We use a command Can to set the state of commands so that
        //the command query re-check event gets fired which will
        //cause underlying controls bound to the command Can's to update
        private void UpCommand_OnCanCommandQuery(Command_VM sender)
        {
            // Each handler only ever sets Can to false, never back to true. Here a disconnected
            // host disables Up; the switch below can only agree, so no early return is needed.
            if(false == VMLocator.MainStatic.IsHostConnected)
            {
                sender.Can = false;
            }

            switch(this.CurrentBlockMode)
            {
                // Up is refused while already ramping up or sitting at the maximum; in DOWN or
                // AT_MIN, Can is left untouched.
                case PINK_RAMPED_MODES.UP:
                case PINK_RAMPED_MODES.AT_MAX:
                    sender.Can = false;
                    break;
            }
        }
        private void DownCommand_OnCanCommandQuery(Command_VM sender)
        {
            if (false == VMLocator.MainStatic.IsHostConnected)
            {
                sender.Can = false;
            }

            switch (this.CurrentBlockMode)
            {
                // The mirror of Up: Down is refused while ramping down or at the minimum.
                case PINK_RAMPED_MODES.DOWN:
                case PINK_RAMPED_MODES.AT_MIN:
                    sender.Can = false;
                    break;
            }
        }
        private void PauseCommand_OnCanCommandQuery(Command_VM sender)
        {
            if (false == VMLocator.MainStatic.IsHostConnected)
            {
                sender.Can = false;
            }

            //a user can always pause unless, for some reason, the piknoise has already reached it's limits.
            switch (this.CurrentBlockMode)
            {
                case PINK_RAMPED_MODES.AT_MAX:
                case PINK_RAMPED_MODES.AT_MIN:
                    sender.Can = false;
                    break;
            }
        }
        private void ResumeCommand_OnCanCommandQuery(Command_VM sender)
        {
            if (false == VMLocator.MainStatic.IsHostConnected)
            {
                sender.Can = false;
            }

            switch (this.CurrentBlockMode)
            {
                case PINK_RAMPED_MODES.UP:
                case PINK_RAMPED_MODES.DOWN:
                case PINK_RAMPED_MODES.AT_MAX:
                case PINK_RAMPED_MODES.AT_MIN:
                    sender.Can = false;
                    break;
            }
        }
        private void GoToMaxCommand_OnCanCommandQuery(Command_VM sender)
        {
            if (false == VMLocator.MainStatic.IsHostConnected)
            {
                sender.Can = false;
            }

            switch(this.CurrentBlockMode)
            {
                // GoToMax is refused only at the maximum itself, so it stays available while
                // ramping in either direction.
                case PINK_RAMPED_MODES.AT_MAX:
                    sender.Can = false;
                    break;
            }
        }
        private void GoToMinCommand_OnCanCommandQuery(Command_VM sender)
        {
            if (false == VMLocator.MainStatic.IsHostConnected)
            {
                sender.Can = false;
            }

            switch (this.CurrentBlockMode)
            {
                // Likewise, GoToMin is refused only at the minimum.
                case PINK_RAMPED_MODES.AT_MIN:
                    sender.Can = false;
                    break;
            }
        }

        public PINK_RAMPED_MODES CurrentBlockMode
        {
            get { return this._currentBlockMode; }
            set
            {
                // Compared first, so an unchanged mode neither notifies bindings nor triggers a
                // requery.
                if(value!=this._currentBlockMode)
                {
                    this._currentBlockMode = value;
                    this.RaisePropertyChanged("CurrentBlockMode");

                    //we have to do this because this property changes based on the underlying value of
                    //the Pink_Ramped commands, and WPF Commands themselves don't track rammped values natively.
                    //So any UI that uses the Command_VM.Can property won't get re-checked after this property changes
                    WPFThreadingHelper.InvokeIfRequired(() =>
                    {
                        // InvalidateRequerySuggested raises CommandManager.RequerySuggested, so
                        // bound controls ask CanExecute again, and that is what leads the handlers
                        // above to be re-evaluated against the new mode.
                        CommandManager.InvalidateRequerySuggested();
                    });
                }
            }
        }


        #endregion
        public PinkNoiseRampedProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {

            this._currentBlockMode = PINK_RAMPED_MODES.AT_MIN;
            // Settings come from the ECM group; CurrentAmplitude below is the only level read from
            // the SSP group.
            this.MinAmplitude = new SystemLevel_VM(this._paramGroupECM[_minAmplitudeECMIndex], SYSTEMLEVEL_UNITS.DBR, 0, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL, null);
            this.MaxAmplitude = new SystemLevel_VM(this._paramGroupECM[_maxAmplitudeECMIndex], SYSTEMLEVEL_UNITS.DBR, 0, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL, null);
            this.RampTime = new SystemLevel_VM(this._paramGroupECM[_rampTimeECMIndex], SYSTEMLEVEL_UNITS.MIN, 1, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL, null);
            this.CurrentAmplitude = new SystemLevel_VM(this._paramGroupSSP[_currentAmplitudeSSPIndex], SYSTEMLEVEL_UNITS.DBR, (uint)3, SYSTEMLEVEL_UNITS.DEFAULT, SYSTEMLEVEL_UNITS.DEFAULT, SystemLevelOffsetMode.NORMAL, null);

            // Each command wraps its own ECM parameter and is paired with the matching can-query
            // handler.
            this.UpCommand = new Command_VM(this._paramGroupECM[_upCommandECMIndex]);
            this.UpCommand.OnCanCommandQuery += new Command_VM.CanCommandQuery(UpCommand_OnCanCommandQuery);
            this.DownCommand = new Command_VM(this._paramGroupECM[_downCommandECMIndex]);
            this.DownCommand.OnCanCommandQuery += new Command_VM.CanCommandQuery(DownCommand_OnCanCommandQuery);
            this.PauseCommand = new Command_VM(this._paramGroupECM[_pauseCommandECMIndex]);
            this.PauseCommand.OnCanCommandQuery += new Command_VM.CanCommandQuery(PauseCommand_OnCanCommandQuery);
            this.GoToMaxCommand = new Command_VM(this._paramGroupECM[_goToMaxCommandECMIndex]);
            this.GoToMaxCommand.OnCanCommandQuery += new Command_VM.CanCommandQuery(GoToMaxCommand_OnCanCommandQuery);
            this.GoToMinCommand = new Command_VM(this._paramGroupECM[_goToMinCommandECMIndex]);
            this.GoToMinCommand.OnCanCommandQuery += new Command_VM.CanCommandQuery(GoToMinCommand_OnCanCommandQuery);

            this._currentBlockModeParameter = this._paramGroupSSP[_currentBlockModeSSPIndex];
            // Convert.ToInt32 turns the parameter's RealValue into an integer that is cast
            // straight to the enum. The cast does not check the range, so a value outside
            // PINK_RAMPED_MODES matches no case in the handlers and leaves only the host check in
            // effect.
            this.CurrentBlockMode = (PINK_RAMPED_MODES)Convert.ToInt32(this._currentBlockModeParameter.RealValue);

            // Registered after the initial read, so later RealValue changes keep CurrentBlockMode,
            // and through it the command states, in step with the block.
            this._observerCurrentBlockMode = new PropertyObserver<Parameter>(this._currentBlockModeParameter)
                .RegisterHandler(n => n.RealValue, n =>
                {
                    this.CurrentBlockMode = (PINK_RAMPED_MODES)Convert.ToInt32(n.RealValue);
                }
                );

            this.Meter = new StandardMeter_VM(this._meterGroup[_outputMeterIndex]);

            this.Framework = VMLocator.MainStatic;

            // The mute checkbox uses ECM parameter 0 and is tied to the first node of the block's
            // first output node group, which must exist.
            this.SetupBlockStateCheckbox(this._paramGroupECM[_muteECMIndex], BLOCK_STATE_CHECKBOX_TYPE.MUTE, BlockVM.Output.NodeGroups[0].Nodes[0]);
        }

        /// <summary>
        /// Shows or hides the output meter only; settings and commands are unaffected.
        /// </summary>
        public void EnableMeters(bool enabled)
        {
            Meter.IsVisible = enabled;
        }
    }
}
