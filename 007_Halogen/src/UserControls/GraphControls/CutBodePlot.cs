/*
 * Connects a CutFilter to a two-pane Bode plot and turns mouse drags into corner-frequency edits.
 * The filter's ParameterChanged event re-places the on-screen corner handle, in plot coordinates,
 * whenever the filter recomputes. MoveCornerFreq clamps the mouse point, converts its X back to a
 * frequency on a background worker, and writes it to the bound view model. The view model's
 * binding to the filter then drives the recompute and the handle update.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
	/// <summary>
	/// Prepares data for the interactive cut graph control
	/// </summary>
	public class CutBodePlot : PlotBode

	{
		private const double radius = 3;
		/// <summary>
		/// Cleared while a background corner-frequency update runs, so mouse moves arriving in that
		/// time are dropped rather than queued; updateCornerFreqDone sets it back.
		/// </summary>
		private bool _moveCornerFreqOk;

		private ViewModel.Windows.Property.Processing.DSP.CutProperty_VM _cutPropertyVM;
		public ViewModel.Windows.Property.Processing.DSP.CutProperty_VM CutPropertyVM
		{
			get
			{
				return this._cutPropertyVM;
			}
			set
			{
				this._cutPropertyVM = value;
			}
		}

		private ViewModel.Windows.Property.Processing.DSP.CutFilterProperty_VM _cutFilterPropertyVM;
		public ViewModel.Windows.Property.Processing.DSP.CutFilterProperty_VM CutFilterPropertyVM
		{
			get
			{
				return this._cutFilterPropertyVM;
			}
			set
			{
				this._cutFilterPropertyVM = value;
				// The filter binds its corner frequency, alignment and bypass to this view model;
				// it must be set before MoveCornerFreq, whose background step writes to it
				// directly.
				this.cutFilter.SetBindings(value);
			}
		}

		#region HANDLES

		private GraphHandle cornerFreqHandle;
		public GraphHandle CornerFreqHandle
		{
			get
			{
				return this.cornerFreqHandle;
			}
			set
			{
				this.cornerFreqHandle = value;
				base.OnPropertyChanged("CornerFreqHandle");
			}
		}

		private CutFilter cutFilter { get; set; }

		#endregion

		public CutBodePlot(PlotArea magnitudeArea, PlotArea phaseArea, CutFilter.FilterCut cut)
			: base(magnitudeArea, phaseArea, new CutFilter(cut))
		{
			// The base stores the filter as a plain Filter; the cast gives typed access to its
			// handle and must precede graphHandles, which reads cutFilter.
			this.cutFilter = (CutFilter)this.Filter;

			this.cornerFreqHandle = new GraphHandle();

			this.Filter.ParameterChanged += new Filter.ParameterChangedEventHandler(this.FilterParameterChanged);

			this.graphHandles();

			this._moveCornerFreqOk = true;

		}

		/// <summary>
		/// handle model change
		/// </summary>
		private void FilterParameterChanged(object sender, EventArgs e)
		{
			this.graphHandles();
		}
		
		private void graphHandles()
		{
			// The filter's handle holds data values (frequency in X, 0 in Y); PlotValue maps each
			// to a position in the magnitude area.
			this.CornerFreqHandle.X = this.magnitudeArea.PlotValue(this.cutFilter.CornerFreqHandle.X,
				PlotsAxis.X);
			this.CornerFreqHandle.Y = this.magnitudeArea.PlotValue(this.cutFilter.CornerFreqHandle.Y,
				PlotsAxis.Y);
		}

		#region Mouse location --> filter design

		public void MoveCornerFreq(Point mouseLocation)
		{
			if (this._moveCornerFreqOk)
			{
				this._moveCornerFreqOk = false;
				Elsalix.VelveTia.Utilities.WorkerThreadHelper.RunInBackground(updateCornerFreqInBG,
					mouseLocation, updateCornerFreqDone);
			}
		}
		private void updateCornerFreqInBG(object Sender, DoWorkEventArgs e)
		{
            // Only X is used below; clamping pins the frequency to an axis end when the drag
            // leaves the plot.
            Point mouseLocation = this.clipMouseLocationToPlotArea((Point)e.Argument);
			this._cutFilterPropertyVM.Frequency.RealValue =
				(float)this.magnitudeArea.RealValue(mouseLocation.X, PlotsAxis.X);
		}

		private void updateCornerFreqDone(object sender, RunWorkerCompletedEventArgs e)
		{
			this._moveCornerFreqOk = true;
		}

		/// <summary>
		/// don't move markers past the plot area
		/// </summary>
		private Point clipMouseLocationToPlotArea(Point mouseLocation)
		{
			if (mouseLocation.X < 0)
				mouseLocation.X = 0;

			if (mouseLocation.Y < 0)
				mouseLocation.Y = 0;

			// E.g. with XPlotSize 400, X = 450 becomes 400, and X = -5 became 0 above.
			if (mouseLocation.X > this.magnitudeArea.XPlotSize)
				mouseLocation.X = this.magnitudeArea.XPlotSize;

			if (mouseLocation.Y > this.magnitudeArea.YPlotSize)
				mouseLocation.Y = this.magnitudeArea.YPlotSize;

			return mouseLocation;
		}

		#endregion

	}
}
