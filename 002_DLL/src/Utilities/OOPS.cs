using System;

namespace Elsalix.VelveTia.Utilities
{
	/// <summary>
	/// What GH.Oops does with a problem: flags, combined by the callers
	/// </summary>
	[Flags]
	public enum OOPS
	{
		/// <summary>
		/// Each value is a separate bit, and handleOops tests each one with (oops &amp; flag) ==
		/// flag.
		/// </summary>
		Show = 0x01,
		Log = 0x02,
		Output = 0x04,
		Break = 0x08,
		Event = 0x10,
		NewConfig = 0x20,
		Close = 0x40,
		CloseNoSave = 0x80,

		// The names the callers give a problem, each what GH.Oops does with it
		// logged only
		Quiet = Log | Output,
		/// <summary>
		/// Aliases share one value, so ToString and a switch cannot tell them apart, and two case
		/// labels with the same value do not compile.
		/// </summary>
		LOGFILE = Log | Output,
		NON_CRITICAL = Log | Output,
		LOGIC = Log | Output,
		MANAGER = Log | Output,
		UI = Log | Output,
		RANEADMIN = Log | Output,
		NOTESOFT = Log | Output,
		Continue = Log | Output,
		// logged and told to the OopsCalled handlers, not shown (GH.OOPS_SILENT)
		Threw = Log | Output | Break | Event,
		ShowDebugMessage = Log | Output | Break | Event,
		DEBUG_ALL = Log | Output | Break | Event,
		VIEW_MODEL = Log | Output | Break | Event,
		VIEWMODEL_SETUP = Log | Output | Break | Event,
		SHOULD_NOT_OCCUR = Log | Output | Break | Event,
		PossibleProgrammingOrConfigurationError = Log | Output | Break | Event,
		INVALIDATA_TCLPARAM = Log | Output | Break | Event,
		// shown to the user as well (GH.OOPS_SHOW)
		Default = Show | Log | Output | Break | Event,
		Displayed = Show | Log | Output | Break | Event,
		SHOW = Show | Log | Output | Break | Event,
		DIALOG = Show | Log | Output | Break | Event,
		SHOW_ASAP = Show | Log | Output | Break | Event,
		Alert = Show | Log | Output | Break | Event,
		ALERT = Show | Log | Output | Break | Event,
		ALL = Show | Log | Output | Break | Event,
		ACTION_REQUIRED = Show | Log | Output | Break | Event,
		Unexpected = Show | Log | Output | Break | Event,
		Help_Problem = Show | Log | Output | Break | Event,
		// the OopsCalled handlers start a new configuration (Framework_VM)
		Desperation = NewConfig,
		// shown, then the program closes (GH.OOPS_SHOWANDCLOSE)
		Fatal = Show | Log | Output | Break | Event | Close
	}
}
