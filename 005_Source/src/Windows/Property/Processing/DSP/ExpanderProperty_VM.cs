/*
 * Exposes an expander block's ECM parameters, its dynamics meter and its bypass checkbox to the
 * property panel. Each property is bound to a fixed position in the ECM group provided by the base
 * class, so the index constants must match that group's layout. The meter comes from position 0 of
 * the base class's meter group.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
	using ViewModel = Elsalix.Rooster.ViewModel.Windows.Property;
	public class ExpanderProperty_VM : BaseDSPBlockProperty_VM
	{
		#region Constants

		//ECM
		private const int _thresholdECMIndex = 0;
		private const int _ratioECMIndex = 1;
		private const int _bypassECMIndex = 2;
		private const int _attackECMIndex = 3;
		private const int _releaseECMIndex = 4;
		private const int _LowCutFreqECMIndex = 5;
		private const int _highCutFreqECMIndex = 6;

		//Meter
		private const int _expanderDynamicsMTRIndex = 0;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="blockVM"></param>
		public ExpanderProperty_VM(Block_VM blockVM) :
			base(blockVM)
		{
            this.Threshold = new ViewModel.SystemLevel_VM(_paramGroupECM[_thresholdECMIndex], SYSTEMLEVEL_UNITS.DBFS, 1);
            this.Ratio = new ViewModel.SystemLevel_VM(_paramGroupECM[_ratioECMIndex], SYSTEMLEVEL_UNITS.NTO1, 1);
            this.Attack = new ViewModel.SystemLevel_VM(_paramGroupECM[_attackECMIndex], SYSTEMLEVEL_UNITS.MSEC, 0);
			// Release is the only parameter here given two extra unit arguments, millisecond and
			// second, on top of its base unit.
			this.Release = new ViewModel.SystemLevel_VM(_paramGroupECM[_releaseECMIndex], SYSTEMLEVEL_UNITS.MSEC, 0, SYSTEMLEVEL_UNITS.MSEC, SYSTEMLEVEL_UNITS.SEC);
            this.LowCutFreq = new ViewModel.SystemLevel_VM(_paramGroupECM[_LowCutFreqECMIndex], SYSTEMLEVEL_UNITS.HZ, 0);
            this.HighCutFreq = new ViewModel.SystemLevel_VM(_paramGroupECM[_highCutFreqECMIndex], SYSTEMLEVEL_UNITS.HZ, 0);

            this.ExpanderDynamicsMeter = new ExpanderMeter_VM(_meterGroup[_expanderDynamicsMTRIndex]);

            // The bypass parameter at position 2 is handed to the base checkbox rather than
            // wrapped in its own property, so the block state checkbox acts as this block's bypass
            // control.
            SetupBlockStateCheckbox(_paramGroupECM[_bypassECMIndex], BLOCK_STATE_CHECKBOX_TYPE.BYPASS, this.BlockVM.Output.NodeGroups[0].Nodes[0]);
        }

		#endregion

		#region Properties

		//ECM
		public SystemLevel_VM Threshold { get; private set; }
        public SystemLevel_VM Ratio { get; private set; }
        public SystemLevel_VM Knee { get; private set; }
        public SystemLevel_VM Attack { get; private set; }
		public SystemLevel_VM Release { get; private set; }
        public SystemLevel_VM LowCutFreq { get; private set; }
        public SystemLevel_VM HighCutFreq { get; private set; }

		//Meters
		public StandardMeter_VM OutputMeter { get; private set; }
		public ExpanderMeter_VM ExpanderDynamicsMeter { get; private set; }

		#endregion

		#region Public Functions
		/// <summary>
		/// Shows or hides the dynamics meter by setting its IsVisible flag.
		/// </summary>
		public void EnableMeters(bool enabled)
		{
            this.ExpanderDynamicsMeter.IsVisible = enabled;
		}
		#endregion
	}
}
