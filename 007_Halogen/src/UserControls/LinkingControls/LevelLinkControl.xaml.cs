/*
 * Code-behind for a list of level link participants. It scrolls the first newly selected
 * participant into view and, whenever the list resizes, sets the name column's width to the
 * helper's result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;

using Elsalix.BridaNix.Utilities;



namespace Elsalix.Rooster.View.UserControls.LinkingControls
{
    public partial class LevelLinkControl : UserControl
    {
        /// <summary>
        /// Given to ControlHelper.ResizeListView on each resize; the helper decides how it shapes
        /// the name column width.
        /// </summary>
        private const double DESIRED_WIDTH_OF_NAME_COL_DELTA = 30;

        // Constructor
        public LevelLinkControl()
        {
            InitializeComponent();
        }

        // Events
        private void _listviewLevelParticipants_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Deselection alone does nothing; with several added items, only the first is scrolled
            // to.
            if (e.AddedItems.Count > 0)
            {
                Participant_VM mpvm = e.AddedItems[0] as Participant_VM;
                _listviewLevelParticipants.ScrollIntoView(mpvm);
            }
        }
        private void _listviewLevelParticipants_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _listviewColumnName.Width = ControlHelper.ResizeListView(_listviewLevelParticipants, _listviewColumnName, DESIRED_WIDTH_OF_NAME_COL_DELTA);
        }
    }
}
