/*
 * Shows a shelving filter's Bode plot and turns mouse drags into changes of the frequency and gain
 * values in the view model. The constructor hands a new ShelfFilter to the PlotBode base, keeps a
 * typed reference to it and handles its ParameterChanged event, so each recomputation moves
 * ShelfHandle to the matching plot coordinates. A drag writes to ShelfFilterPropertyVM on a
 * background worker. The two-way bindings created when that property is assigned then carry the
 * new values into the filter. ShelfFilterPropertyVM must be assigned before MoveCornerFreq is
 * called.
 */
using System;
using System.ComponentModel;
using System.Windows;

using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class ShelfBodePlot : PlotBode
    {
        private const double radius = 3.0;

        public ShelfProperty_VM ShelfPropertyVM
        {
            get { return _shelfPropertyVM; }
            set { _shelfPropertyVM = value; }
        }

        public ShelfFilterProperty_VM ShelfFilterPropertyVM
        {
            get { return _shelfFilterPropertyVM; }
            set { _shelfFilterPropertyVM = value; shelfFilter.SetBindings(value); }
        }
        
        private ShelfProperty_VM _shelfPropertyVM = null;
        private ShelfFilterProperty_VM _shelfFilterPropertyVM = null;
        private GraphHandle shelfHandle;
        private ShelfFilter shelfFilter;
        public GraphHandle ShelfHandle
        {
            get { return shelfHandle; }
            set { shelfHandle = value; OnPropertyChanged("ShelfHandle"); }
        }

        public ShelfBodePlot(PlotArea magnitudeArea, PlotArea phaseArea, ShelfFilter.FilterShelf shelf)
            : base(magnitudeArea, phaseArea, new ShelfFilter(shelf))
        {
            shelfFilter = (ShelfFilter)this.Filter;
            // Created before graphHandles runs, because graphHandles writes into it.
            shelfHandle = new GraphHandle();
            this.Filter.ParameterChanged += Filter_ParameterChanged;
            // The filter computed its handle in its own constructor, before this subscription
            // existed, so the first placement is done here.
            graphHandles();

            _moveCornerFreqOk = true;
        }
        
        private void Filter_ParameterChanged(object sender, EventArgs e)
        {
            graphHandles();
        }

        /// <summary>
        /// Converts the filter's handle from frequency and gain to plot coordinates on the
        /// magnitude area.
        /// </summary>
        private void graphHandles()
        {
            ShelfHandle.X = magnitudeArea.PlotValue(shelfFilter.ShelfHandle.X, PlotsAxis.X);
            ShelfHandle.Y = magnitudeArea.PlotValue(shelfFilter.ShelfHandle.Y, PlotsAxis.Y);
        }

        private bool _moveCornerFreqOk;
        public void MoveCornerFreq(Point mouseLocation)
        {
            // While a background update runs, further calls are dropped rather than queued, so a
            // fast drag applies only the positions seen between completions.
            if (_moveCornerFreqOk)
            {
                _moveCornerFreqOk = false;
                WorkerThreadHelper.RunInBackground(updateCornerFreqInBG, mouseLocation, updateCornerFreqDone);
            }
        }

        private void updateCornerFreqInBG(object Sender, DoWorkEventArgs e)
        {
            // The point is clamped to the plot first, and each converted value is then clamped
            // again to the view model's limits. For example, a frequency above Frequency.MaxValue
            // is written as MaxValue.
            Point mouseLocation = clipMouseLocationToPlotArea((Point)e.Argument);
            float result = (float)magnitudeArea.RealValue(mouseLocation.X, PlotsAxis.X);
            if (result > _shelfFilterPropertyVM.Frequency.MaxValue)
                result = _shelfFilterPropertyVM.Frequency.MaxValue;
            else if (result < _shelfFilterPropertyVM.Frequency.MinValue)
                result = _shelfFilterPropertyVM.Frequency.MinValue;

            _shelfFilterPropertyVM.Frequency.RealValue = result;


            result = (float)magnitudeArea.RealValue(mouseLocation.Y, PlotsAxis.Y);
            if (result > _shelfFilterPropertyVM.Gain.MaxValue)
                result = _shelfFilterPropertyVM.Gain.MaxValue;
            else if (result < _shelfFilterPropertyVM.Gain.MinValue)
                result = _shelfFilterPropertyVM.Gain.MinValue;

            _shelfFilterPropertyVM.Gain.RealValue = result;
        }

        private void updateCornerFreqDone(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Reopens MoveCornerFreq for the next mouse position.
            _moveCornerFreqOk = true;
        }

        /// <summary>
        /// Point is a value type, so the clamped copy is returned and the caller's point is
        /// unchanged. The limits are 0 to XPlotSize and 0 to YPlotSize.
        /// </summary>
        private Point clipMouseLocationToPlotArea(Point mouseLocation)
        {
            if (mouseLocation.X < 0.0)
                mouseLocation.X = 0.0;
            if (mouseLocation.Y < 0.0)
                mouseLocation.Y = 0.0;
            if (mouseLocation.X > magnitudeArea.XPlotSize)
                mouseLocation.X = magnitudeArea.XPlotSize;
            if (mouseLocation.Y > magnitudeArea.YPlotSize)
                mouseLocation.Y = magnitudeArea.YPlotSize;

            return mouseLocation;
        }
    }
}
