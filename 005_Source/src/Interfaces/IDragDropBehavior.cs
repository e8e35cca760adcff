/*
 * Exposes a drag-and-drop highlight state on an object that raises property change notifications.
 */
using Elsalix.Rooster.ViewModel.Enums;
using System.ComponentModel;

namespace Elsalix.Rooster.ViewModel.Interfaces
{
	public interface IDragDropBehavior : INotifyPropertyChanged
	{
		UI_DND_HIGHLIGHT_STATE DnDHighlightState { get; set; }
	}
}
