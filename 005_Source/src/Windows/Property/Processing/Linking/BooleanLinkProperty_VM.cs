using System;

using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
	/// <summary>
	/// Stores the data associated with the Boolean Link Property window
	/// </summary>
	public class BooleanLinkProperty_VM : BaseProperty_VM
	{
		/// <summary>
		/// This is the property window for one boolean link. The fixed number selects its context
		/// help page.
		/// </summary>
		public BooleanLinkProperty_VM(ViewModel.ProcessingWorkspace.Linking.BooleanLink_VM booleanLinkVM)
			: base(WINDOW_OWNER.PROCESSING)
		{
			BooleanLinkVM = booleanLinkVM;
			HelpTopicID = 1118;
		}


		#region Properties
		public ViewModel.ProcessingWorkspace.Linking.BooleanLink_VM BooleanLinkVM { get; private set; }
		#endregion Properties
	}
}
