/*
 * Picks which of three templates, assigned from XAML, displays a room-combine workspace item,
 * choosing by the item view model's runtime type: room, segment or wall.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    public class RoomCombineTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _workspaceRoomTemplate;
        private DataTemplate _workspaceSegmentTemplate;
        private DataTemplate _workspaceWallTemplate;

        /// <summary>
        /// Set from XAML; if a template is left unset, the selector returns null for that item
        /// type.
        /// </summary>
        public DataTemplate WorkspaceRoomTemplate
        {
            get { return _workspaceRoomTemplate; }
            set { _workspaceRoomTemplate = value; }
        }

        public DataTemplate WorkspaceSegmentTemplate
        {
            get { return _workspaceSegmentTemplate; }
            set { _workspaceSegmentTemplate = value; }
        }

        public DataTemplate WorkspaceWallTemplate
        {
            get { return _workspaceWallTemplate; }
            set { _workspaceWallTemplate = value; }
        }

        /// <summary>
        /// The type checks run in order and the first match wins; any other item, including null,
        /// gets null, so this selector picks no template for it.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate dataTemplate = null;

            if (item is WorkspaceRoom_VM) {
                dataTemplate = _workspaceRoomTemplate;
            }
            else if (item is WorkspaceSegment_VM) {
                dataTemplate = _workspaceSegmentTemplate;
            }
            else if (item is WorkspaceWall_VM) {
                dataTemplate = _workspaceWallTemplate;
            }
            return dataTemplate;
        }
    }
}
