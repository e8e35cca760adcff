/*
 * Code-behind for a DSPPropertyWindow subclass holding two filter lists, one of PEQ filters and
 * one of cut filters, that share a single editing area. Selecting a filter in either list shows
 * that filter's value panel, hides the other panel and points the editors at the selected filter's
 * parameter objects. Column header thumbs in both lists are watched so a column can't be dragged
 * narrower than 10 pixels.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.View.UserControls.CommonControls;
using Elsalix.Rooster.View.UserControls;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using GalaSoft.MvvmLight;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
	public partial class PagingStationPEQWindow : DSPPropertyWindow
	{
		public PagingStationPEQWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM) : base(baseDSPBlockPropertyVM)
		{
			this.InitializeComponent();

			(this._viewModelBase as PagingStationPEQProperty_VM).SelectedPEQIndex = 0;

			// Passing true means the handler still runs when the header or list view has already
			// marked the drag event handled, so the width clamp applies to every column resize
			// drag.
			this._listviewPEQFilters.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(ListView_Thumb_DragDelta), true);
			this._listviewCutFilters.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(ListView_Thumb_DragDelta), true);
		}

		// Filters
		private void listviewPEQFilters_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only the first added item is used, and a selection change that only removes items
			// leaves the editors as they were.
			if (e.AddedItems.Count > 0)
			{
				PagingStationPEQFilterProperty_VM pagingStationPEQFilterProperty_VM = e.AddedItems[0] as PagingStationPEQFilterProperty_VM;
				if (pagingStationPEQFilterProperty_VM != null)
				{
					// The PEQ and cut panels are shown one at a time, so the one for the other
					// filter type is collapsed first.
					this._stackpanelCutValues.Visibility = Visibility.Collapsed;
					this._systemlevelPEQFrequency.DataContext = pagingStationPEQFilterProperty_VM.Frequency;
					this._systemlevelPEQGain.DataContext = pagingStationPEQFilterProperty_VM.Gain;
					this._systemlevelPEQBandwidth.DataContext = pagingStationPEQFilterProperty_VM.Bandwidth;
					// The Q text block is bound to the same bandwidth object as the bandwidth
					// editor, so both reflect one value.
					this._textblockPEQ_Q.DataContext = pagingStationPEQFilterProperty_VM.Bandwidth;
					this._stackpanelPEQValues.Visibility = Visibility.Visible;
				}
				this._listviewPEQFilters.ScrollIntoView(pagingStationPEQFilterProperty_VM);
			}
		}

		// Cut Filters
		private void listviewCutFilters_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				PagingStationCutFilterProperty_VM pagingStationCutFilterProperty_VM = e.AddedItems[0] as PagingStationCutFilterProperty_VM;
				if (pagingStationCutFilterProperty_VM != null)
				{
					// A cut filter shows only a frequency editor, with no gain or bandwidth.
					this._stackpanelPEQValues.Visibility = Visibility.Collapsed;
					this._systemlevelCutFrequency.DataContext = pagingStationCutFilterProperty_VM.Frequency;
					this._stackpanelCutValues.Visibility = Visibility.Visible;
				}
			}
		}

		void ListView_Thumb_DragDelta(object sender, DragDeltaEventArgs e)
		{
			Thumb thumb = e.OriginalSource as Thumb;

			GridViewColumnHeader gridViewColumnHeader = thumb.TemplatedParent as GridViewColumnHeader;
			if (gridViewColumnHeader != null)
			{
				// Restrict tiny columns to 10 pixels
				if (gridViewColumnHeader.Column.ActualWidth < 10)
				{
					// ActualWidth is read but Width is set: a drag that leaves a column at 4
					// pixels makes it 10, while a column at 10 or more is left alone.
					gridViewColumnHeader.Column.Width = 10;
				}
			}
		}
	}
}
