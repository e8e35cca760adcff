/*
 * Exposes a gate block's threshold, depth, timing, hold and filter frequency parameters and its
 * dynamics meter to the property panel. Each property is bound to a fixed position in the base
 * class's ECM group, so the index constants must match that group's layout. The bypass parameter
 * sits last, at position 7, and drives the base class's block state checkbox.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
	using ViewModel = Elsalix.Rooster.ViewModel.Windows.Property;
	public class GateProperty_VM : BaseDSPBlockProperty_VM
	{
		#region Constants

		//ECM
		private const int _thresholdECMIndex = 0;
		private const int _depthECMIndex = 1;
		private const int _attackECMIndex = 2;
		private const int _releaseECMIndex = 3;
		private const int _holdECMIndex = 4;
		private const int _lowCutFreqECMIndex = 5;
		private const int _highCutFreqECMIndex = 6;
		private const int _bypassECMIndex = 7;

		//Meter
		private const int _gateDynamicsMTRIndex = 0;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="blockVM"></param>
		public GateProperty_VM(Block_VM blockVM) :
			base(blockVM)
		{
			this.Threshold = new ViewModel.SystemLevel_VM(_paramGroupECM[_thresholdECMIndex], SYSTEMLEVEL_UNITS.DBFS, 1);
			this.Depth = new ViewModel.SystemLevel_VM(_paramGroupECM[_depthECMIndex], SYSTEMLEVEL_UNITS.DB, 0);
			this.Attack = new ViewModel.SystemLevel_VM(_paramGroupECM[_attackECMIndex], SYSTEMLEVEL_UNITS.MSEC, 2);
			this.Release = new ViewModel.SystemLevel_VM(_paramGroupECM[_releaseECMIndex], SYSTEMLEVEL_UNITS.MSEC, 0, SYSTEMLEVEL_UNITS.MSEC, SYSTEMLEVEL_UNITS.SEC);
			// Hold is the only parameter here with seconds as its base unit.
			this.Hold = new ViewModel.SystemLevel_VM(_paramGroupECM[_holdECMIndex], SYSTEMLEVEL_UNITS.SEC, 1, SYSTEMLEVEL_UNITS.SEC, SYSTEMLEVEL_UNITS.SEC);
			this.LowCutFreq = new ViewModel.SystemLevel_VM(_paramGroupECM[_lowCutFreqECMIndex], SYSTEMLEVEL_UNITS.HZ, 0);
			this.HighCutFreq = new ViewModel.SystemLevel_VM(_paramGroupECM[_highCutFreqECMIndex], SYSTEMLEVEL_UNITS.HZ, 0);

			this.GateDynamicsMeter = new GateMeter_VM(_meterGroup[_gateDynamicsMTRIndex]);

			// Bypass gets no property of its own; the block state checkbox is built on it.
			SetupBlockStateCheckbox(_paramGroupECM[_bypassECMIndex], BLOCK_STATE_CHECKBOX_TYPE.BYPASS, this.BlockVM.Output.NodeGroups[0].Nodes[0]);
		}

		#endregion

		#region Properties

		//ECM
		public SystemLevel_VM Threshold { get; private set; }
		public SystemLevel_VM Depth { get; private set; }
		public SystemLevel_VM Attack { get; private set; }
		public SystemLevel_VM Release { get; private set; }
		public SystemLevel_VM Hold { get; private set; }
		public SystemLevel_VM LowCutFreq { get; private set; }
		public SystemLevel_VM HighCutFreq { get; private set; }

		//Meter
		public GateMeter_VM GateDynamicsMeter { get; private set; }

		#endregion

		#region Public Functions
		/// <summary>
		/// Shows or hides the gate dynamics meter by setting its IsVisible flag.
		/// </summary>
		public void EnableMeters(bool enabled)
		{
			GateDynamicsMeter.IsVisible = enabled;
		}
		#endregion
	}
}
