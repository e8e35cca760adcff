using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
	/// <summary>
	/// Stores the data associated with the Command Link Property window
	/// </summary>
	public class CommandLinkProperty_VM : BaseProperty_VM
	{
		/// <summary>
		/// This is the property window for one command link. The fixed number selects its context
		/// help page.
		/// </summary>
		public CommandLinkProperty_VM(ViewModel.ProcessingWorkspace.Linking.CommandLink_VM commandLinkVM)
			: base(WINDOW_OWNER.PROCESSING)
		{
			CommandLinkVM = commandLinkVM;
			HelpTopicID = 1119;
		}


		#region Properties
		public ViewModel.ProcessingWorkspace.Linking.CommandLink_VM CommandLinkVM { get; private set; }
		#endregion Properties
	}
}
