/*
 * Wraps a LimiterScatter in a PlotScatter and keeps a screen-space threshold handle in step with
 * it, turning drags into new thresholds. It creates its own LimiterScatter and caches it. It then
 * re-maps the handle into plot coordinates each time the scatter raises ParameterChanged. A drag
 * clips the mouse point to the plot, maps X back to a level on a background worker and writes it
 * to the view model's Threshold. The scatter's two-way binding then recomputes the curve and
 * raises ParameterChanged, and a flag drops moves while an update is pending.
 */
using System.Windows;
using System.ComponentModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class LimiterPlotScatter : PlotScatter
    {
        private const double radius = 3.0;
        /// <summary>
        /// False while a background threshold update is running; it is set true after construction
        /// and again on each completion.
        /// </summary>
        private bool _moveThresholdOk;
        private LimiterProperty_VM _limiterPropertyVM;
        public LimiterProperty_VM LimiterPropertyVM
        {
            get { return _limiterPropertyVM; }
            set
            {
                _limiterPropertyVM = value;
                // Rebinds the scatter's Threshold to the new view model; a null value is passed on
                // as is.
                limiterScatter.SetBindings(value);
            }
        }

        private GraphHandle thresholdHandle;
        public GraphHandle ThresholdHandle
        {
            get
            {
                return thresholdHandle;
            }
            set
            {
                thresholdHandle = value;
                OnPropertyChanged("ThresholdHandle");
            }
        }
        private LimiterScatter limiterScatter;      

        public LimiterPlotScatter(PlotArea plotArea)
            : base(plotArea, new LimiterScatter())
        {
            // A typed reference to the scatter created in the base-constructor call, needed for
            // ThresholdHandle and SetBindings.
            limiterScatter = (LimiterScatter)Scatter;
            thresholdHandle = new GraphHandle();

            this.Scatter.ParameterChanged += new Scatter.ParameterChangedEventHandler(Scatter_ParameterChanged);
            // The scatter's constructor raised ParameterChanged before this subscription existed,
            // so the handle is placed once here.
            graphHandles();
            _moveThresholdOk = true;
        }

        private void Scatter_ParameterChanged(object sender, System.EventArgs e)
        {
            graphHandles();
        }

        private void graphHandles()
        {
            // Maps the handle from the scatter's level units into plot coordinates.
            ThresholdHandle.X = plotArea.PlotValue(limiterScatter.ThresholdHandle.X, PlotsAxis.X);
            ThresholdHandle.Y = plotArea.PlotValue(limiterScatter.ThresholdHandle.Y, PlotsAxis.Y);
        }

        public void MoveThreshold(Point mouseLocation)
        {
            if (_moveThresholdOk)
            {
                // The flag is cleared before the worker starts, so moves arriving during an update
                // are dropped, not queued; only the first move after each completion is applied.
                _moveThresholdOk = false;
                WorkerThreadHelper.RunInBackground(updateThresholdInBG, mouseLocation, updateThresholdDone);
            }
        }

        private void updateThresholdInBG(object Sender, DoWorkEventArgs e)
        {
            Point mouseLocation = clipMouseLocationToPlotArea((Point)e.Argument);
            // Only X is used: the clipped pixel is mapped back to a level and narrowed to float;
            // the view model update then flows back through the binding.
            _limiterPropertyVM.Threshold.RealValue = (float)plotArea.RealValue(mouseLocation.X, PlotsAxis.X);
        }

        private void updateThresholdDone(object sender, RunWorkerCompletedEventArgs e)
        {
            _moveThresholdOk = true;
        }

        /// <summary>
        /// Clamps each coordinate to the range 0 to the plot size; for example, if XPlotSize were
        /// 400, an X of 410 becomes 400 and an X of -3 becomes 0.
        /// </summary>
        private Point clipMouseLocationToPlotArea(Point mouseLocation)
        {
            if (mouseLocation.X < 0) { mouseLocation.X = 0; }
            if (mouseLocation.Y < 0) { mouseLocation.Y = 0; }
            if (mouseLocation.X > plotArea.XPlotSize) { mouseLocation.X = plotArea.XPlotSize; }
            if (mouseLocation.Y > plotArea.YPlotSize) { mouseLocation.Y = plotArea.YPlotSize; }

            return mouseLocation;
        }
    }
}
