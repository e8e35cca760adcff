/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
	/// <summary>
	/// Interaction logic for RoomCombineHelpPromptControl.xaml
	/// </summary>
	public partial class RoomCombineHelpPromptControl : UserControl
	{
		public RoomCombineHelpPromptControl()
		{
			InitializeComponent();
		}
	}
}
