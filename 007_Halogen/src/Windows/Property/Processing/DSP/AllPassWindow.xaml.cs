/*
 * Property window for an all-pass filter DSP block that lists the block's filters and shows the
 * settings of the selected one. The constructor selects the first filter in the view model and
 * hooks column-header drags on the filter list view. When the list selection changes, the detail
 * controls are pointed at the chosen filter and at its Frequency and Bandwidth parameters, and the
 * value panel is made visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.View.UserControls.GraphControls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Interaction logic for AllPassWindow.xaml
    /// </summary>
    public partial class AllPassWindow : DSPPropertyWindow
    {
        #region -- Constructors --
        public AllPassWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
            var apf = _viewModelBase as AllPassProperty_VM;
            // Starts with the first filter selected.
            apf.SelectedAllPassIndex = 0;
            // Passing true for handledEventsToo lets this handler receive drag deltas even after
            // the column header has already marked them handled.
            _listviewAllPassFilters.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(ListView_Thumb_DragDelta), true);
        }
        #endregion

        #region Private methods

        private void listviewAllPassFilters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                var filter = e.AddedItems[0] as AllPassFilterProperty_VM;
                if (filter != null)
                {
                    // Frequency and Bandwidth bind to their parameter objects, while the order,
                    // bypass and bandwidth border bind to the filter itself.
                    _systemlevelAllPassFrequency.DataContext = filter.Frequency;
                    _systemlevelAllPassBandwidth.DataContext = filter.Bandwidth;
                    _borderAllPassBandwidth.DataContext = filter;
                    _comboboxAllPassOrder.DataContext = filter;
                    _textblockAllPass_Q.DataContext = filter.Bandwidth;
                    _checkboxAllPassBypass.DataContext = filter;
                    _stackpanelAllPassValues.Visibility = Visibility.Visible;
                }
                _listviewAllPassFilters.ScrollIntoView(filter);
            }
        }

        void ListView_Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            Thumb senderThumb = e.OriginalSource as Thumb;
            GridViewColumnHeader header = senderThumb.TemplatedParent as GridViewColumnHeader;

            // Keeps a column from being dragged narrower than 10 units; for example, dragging it
            // down to 4 sets its width back to 10.
            if (header != null && header.Column.ActualWidth < 10d)
            {
                header.Column.Width = 10d;
            }
        }
        #endregion
    }
}
