/*
 * Code-behind for a list of boolean link participants. It scrolls each newly selected participant
 * into view, and on every resize it asks a shared helper to recompute the width of the name
 * column.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

using Elsalix.BridaNix.Utilities;



namespace Elsalix.Rooster.View.UserControls.LinkingControls
{
    public partial class BooleanLinkControl : UserControl
    {
        /// <summary>
        /// Passed to ControlHelper.ResizeListView on every resize; that helper decides how this
        /// value shapes the column width.
        /// </summary>
        private const double DESIRED_WIDTH_OF_NAME_COL_DELTA = 30;

        // Constructor
        public BooleanLinkControl()
        {
            InitializeComponent();
        }

        // Events
        private void _listviewBooleanParticipants_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first added item is scrolled to, and a change that only removes items
            // leaves the view where it is.
            if (e.AddedItems.Count > 0)
            {
                Participant_VM mpvm = e.AddedItems[0] as Participant_VM;
                _listviewBooleanParticipants.ScrollIntoView(mpvm);
            }
        }
        private void _listviewBooleanParticipants_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _listviewColumnName.Width = ControlHelper.ResizeListView(_listviewBooleanParticipants, _listviewColumnName, DESIRED_WIDTH_OF_NAME_COL_DELTA);
        }
    }
}
