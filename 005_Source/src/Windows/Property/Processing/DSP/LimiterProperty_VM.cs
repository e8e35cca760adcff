/*
 * Exposes a limiter block's threshold, attack, release and auto mode parameters and its dynamics
 * meter to the property panel. Each property is bound to a fixed position in the base class's ECM
 * group. The bypass parameter at position 4 drives the block state checkbox.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
	using ViewModel = Elsalix.Rooster.ViewModel.Windows.Property;
	public class LimiterProperty_VM : BaseDSPBlockProperty_VM
	{
		#region Constants

		//ECM
		private const int _thresholdECMIndex = 0;
		private const int _attackECMIndex = 1;
		private const int _releaseECMIndex = 2;
		private const int _automodeECMIndex = 3;
		private const int _bypassECMIndex = 4;

		//Meter
		private const int _limiterDynamcisMTRIndex = 0;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="blockVM"></param>
		public LimiterProperty_VM(Block_VM blockVM) :
			base(blockVM)
		{
			this.Threshold = new ViewModel.SystemLevel_VM(_paramGroupECM[_thresholdECMIndex], SYSTEMLEVEL_UNITS.DBFS, 1);
			this.Attack = new ViewModel.SystemLevel_VM(_paramGroupECM[_attackECMIndex], SYSTEMLEVEL_UNITS.MSEC, 2);
			this.Release = new ViewModel.SystemLevel_VM(_paramGroupECM[_releaseECMIndex], SYSTEMLEVEL_UNITS.MSEC, 0, SYSTEMLEVEL_UNITS.MSEC, SYSTEMLEVEL_UNITS.SEC);
			this.AutoMode = new Bool_VM(_paramGroupECM[_automodeECMIndex]);

			// The limiter's meter at position 0 is read through the compressor/limiter meter type.
			this.LimiterDynamicsMeter = new CompressorLimiterMeter_VM(_meterGroup[_limiterDynamcisMTRIndex]);

			SetupBlockStateCheckbox(_paramGroupECM[_bypassECMIndex], BLOCK_STATE_CHECKBOX_TYPE.BYPASS, this.BlockVM.Output.NodeGroups[0].Nodes[0]);
		}

		#endregion

		#region Properties

		//ECM
		public SystemLevel_VM Threshold { get; private set; }
		public SystemLevel_VM Attack { get; private set; }
		public SystemLevel_VM Release { get; private set; }
		public Bool_VM AutoMode { get; private set; }

		//Meters
		public CompressorLimiterMeter_VM LimiterDynamicsMeter { get; private set; }

		#endregion

		#region Public Functions
		/// <summary>
		/// Shows or hides the dynamics meter only; the parameters are not affected.
		/// </summary>
		public void EnableMeters(bool enabled)
		{
			LimiterDynamicsMeter.IsVisible = enabled;
		}
		#endregion
	}
}
