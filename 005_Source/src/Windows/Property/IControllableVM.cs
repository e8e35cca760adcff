/*
 * Contract for a property view model that takes part in links: it reports control type and state,
 * checks a dropped source for compatibility, and accepts it.
 */
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing;
using System.Windows.Input;

namespace Elsalix.Rooster.ViewModel.Windows.Property
{
	public interface IControllableVM
	{
		CONTROL_TYPE ControlType { get; }
		void SourceParamDropped(Model.IControllable sourceParticipant);
		CONTROL_STATE ControlState { get; set; }
		bool IsReadOnly { get; set; }
		bool IsEditEnabled { get; set; }
		ICommand ShowLinks { get; }

		bool IsLinkCompatible(Model.IControllable sourceParticipant);
	}
}
