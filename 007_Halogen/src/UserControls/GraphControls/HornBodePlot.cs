/*
 * Specializes PlotBode for a horn-EQ filter: it keeps a screen-space handle in step with the
 * filter's corner-frequency handle and turns handle drags into new corner frequencies. The
 * constructor creates its own HornFilter and caches it. It then re-maps the handle each time the
 * filter raises ParameterChanged. A drag clips the mouse point to the magnitude area, converts X
 * back to a frequency on a background worker, and writes that frequency to the view model's
 * Frequency. HornFilter's two-way binding then recomputes the filter, which raises
 * ParameterChanged and moves the handle.
 */
using System.Windows;
using System.ComponentModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class HornBodePlot : PlotBode
    {
        private const double radius = 3.0;
        /// <summary>
        /// False while a background corner-frequency update is running; it is set true at the end
        /// of construction and again on each completion.
        /// </summary>
        private bool _moveCornerFreqOk;
        private HornEqProperty_VM _hornEqPropertyVM;
        public HornEqProperty_VM HornEqPropertyVM
        {
            get { return _hornEqPropertyVM; }
            set
            {
                // Setting the view model also binds the filter's CornerFreq and Bypass to it; a
                // null value is passed on to SetBindings as is.
                _hornEqPropertyVM = value;
                hornFilter.SetBindings(value);
            }
        }

        private GraphHandle hornHandle;
        public GraphHandle HornHandle
        {
            get
            {
                return hornHandle;
            }
            set
            {
                hornHandle = value;
                OnPropertyChanged("HornHandle");
            }
        }
        private HornFilter hornFilter;      

        public HornBodePlot(PlotArea magnitudeArea, PlotArea phaseArea)
            : base(magnitudeArea, phaseArea, new HornFilter())
        {
            // Keeps a typed reference to the filter created in the base-constructor call, so that
            // HornHandle and SetBindings can be reached.
            hornFilter = (HornFilter)Filter;
            hornHandle = new GraphHandle();

            this.Filter.ParameterChanged += new Filter.ParameterChangedEventHandler(Filter_ParameterChanged);
            // The filter's constructor raised ParameterChanged before this handler was subscribed,
            // so the handle is placed once here.
            graphHandles();
            _moveCornerFreqOk = true;
        }

        private void Filter_ParameterChanged(object sender, System.EventArgs e)
        {
            graphHandles();
        }

        private void graphHandles()
        {
            // Maps the filter's handle from real units on the magnitude axes into plot
            // coordinates.
            HornHandle.X = magnitudeArea.PlotValue(hornFilter.HornHandle.X, PlotsAxis.X);
            HornHandle.Y = magnitudeArea.PlotValue(hornFilter.HornHandle.Y, PlotsAxis.Y);
        }

        public void MoveCornerFreq(Point mouseLocation)
        {
            if (_moveCornerFreqOk)
            {
                // The flag is cleared before the worker starts, so further moves are dropped, not
                // queued, until updateCornerFreqDone resets it; only the first move after each
                // completion is applied.
                _moveCornerFreqOk = false;
                WorkerThreadHelper.RunInBackground(updateCornerFreqInBG, mouseLocation, updateCornerFreqDone);
            }
        }

        private void updateCornerFreqInBG(object Sender, DoWorkEventArgs e)
        {
            Point mouseLocation = clipMouseLocationToPlotArea((Point)e.Argument);
            // Only X is used: the clipped pixel is mapped back to a frequency and narrowed to
            // float for the view model. Y is clipped but ignored.
            _hornEqPropertyVM.Frequency.RealValue = (float)magnitudeArea.RealValue(mouseLocation.X, PlotsAxis.X);
        }

        private void updateCornerFreqDone(object sender, RunWorkerCompletedEventArgs e)
        {
            _moveCornerFreqOk = true;
        }

        /// <summary>
        /// Clamps each coordinate to the range 0 to the plot size; for example, if XPlotSize were
        /// 420, an X of 450 becomes 420 and an X of -5 becomes 0.
        /// </summary>
        private Point clipMouseLocationToPlotArea(Point mouseLocation)
        {
            if (mouseLocation.X < 0) { mouseLocation.X = 0; }
            if (mouseLocation.Y < 0) { mouseLocation.Y = 0; }
            if (mouseLocation.X > magnitudeArea.XPlotSize) { mouseLocation.X = magnitudeArea.XPlotSize; }
            if (mouseLocation.Y > magnitudeArea.YPlotSize) { mouseLocation.Y = magnitudeArea.YPlotSize; }

            return mouseLocation;
        }
    }
}
