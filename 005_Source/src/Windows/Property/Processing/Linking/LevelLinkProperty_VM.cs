using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
	/// <summary>
	/// Stores the data associated with the Level Link Property window
	/// </summary>
	public class LevelLinkProperty_VM : BaseProperty_VM
	{
		/// <summary>
		/// This is the property window for one level link. The fixed number selects its context
		/// help page.
		/// </summary>
		public LevelLinkProperty_VM(ViewModel.ProcessingWorkspace.Linking.LevelLink_VM levelLinkVM)
			: base(WINDOW_OWNER.PROCESSING)
		{
			LevelLinkVM = levelLinkVM;
			HelpTopicID = 1116;
		}


		#region Properties
		public ViewModel.ProcessingWorkspace.Linking.LevelLink_VM LevelLinkVM { get; private set; }
		#endregion Properties
	}
}
