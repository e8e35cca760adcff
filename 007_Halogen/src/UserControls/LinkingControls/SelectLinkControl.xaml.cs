/*
 * Code-behind for a list of select link participants. On each resize it applies the name column
 * width computed by a shared helper, and on each selection it scrolls the first newly added
 * participant into view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

using Elsalix.BridaNix.Utilities;


namespace Elsalix.Rooster.View.UserControls.LinkingControls
{
    public partial class SelectLinkControl : UserControl
    {
        /// <summary>
        /// Passed to ControlHelper.ResizeListView on each resize; how it affects the width is
        /// decided inside that helper.
        /// </summary>
        private const double DESIRED_WIDTH_OF_NAME_COL_DELTA = 30;

        // Constructor
        public SelectLinkControl()
        {
            InitializeComponent();
        }

        // Events
        private void _listviewSelectParticipants_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection change that only removes items leaves the scroll position unchanged.
            if (e.AddedItems.Count > 0)
            {
                Participant_VM mpvm = e.AddedItems[0] as Participant_VM;
                _listviewSelectParticipants.ScrollIntoView(mpvm);
            }
        }

        private void _listviewSelectParticipants_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _listviewColumnName.Width = ControlHelper.ResizeListView(_listviewSelectParticipants, _listviewColumnName, DESIRED_WIDTH_OF_NAME_COL_DELTA);
        }
    }
}
