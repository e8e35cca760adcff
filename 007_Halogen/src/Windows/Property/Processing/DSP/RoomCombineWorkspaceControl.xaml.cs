/*
 * Hosts the room-combine workspace view and keeps its workspace view model, read from the
 * DataContext when the control first loads.
 */
using System.Windows;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    public partial class RoomCombineWorkspaceControl
    {
        private RoomCombineWorkspace_VM _roomCombineWorkspaceVM;
        private bool                    _loadedEventCalled;

        public RoomCombineWorkspaceControl()
        {
            InitializeComponent();
            // The context menu lives outside the control's visual tree, so sharing this name scope
            // lets names used inside the menu resolve to elements of this control.
            NameScope.SetNameScope(_contextmenu, NameScope.GetNameScope(this));
            Loaded += RoomCombineWorkspaceControl_Loaded;
        }

        private void RoomCombineWorkspaceControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_loadedEventCalled) {
                return;
            }

            _loadedEventCalled = true;
            _roomCombineWorkspaceVM = DataContext as RoomCombineWorkspace_VM;
        }
    }
}
