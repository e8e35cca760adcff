/*
 * Keeps two draggable frequency handles for one crossover band in plot coordinates, and turns
 * mouse drags on them back into band frequencies. A drag writes the band view model on a
 * background worker, and XoverFilter is bound two-way to those values. When the filter raises
 * ParameterChanged, the handle positions are recomputed from the filter's own Hz and dB handles.
 * Each handle has its own busy flag, so at most one background update per handle runs at a time.
 */
namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    using System;
    using Elsalix.Rooster.ViewModel.Windows.Property;
    using System.Windows;
    using Elsalix.VelveTia.Utilities;
    using Elsalix.Rooster.ViewModel.Enums;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

    /// <summary>
    /// Magnitude and phase plot info for one crossover band, with its
    /// high pass and low pass frequency handles
    /// </summary>
    public class XoverBodePlot : PlotBode
    {
        #region Properties
        
        /// <summary>
        /// This is the band whose LowCutFrequency and HighCutFrequency the drag methods write. The
        /// constructor does not assign it, so it must be set before a drag reaches the background
        /// step.
        /// </summary>
        public XOverBandProperty_VM XOverBandPropertyVM
        {
            get { return _xoverBandPropertyVM; }
            set { _xoverBandPropertyVM = value; }
        }

        /// <summary>
        /// Setting a new handle raises change notification, but graphHandles only changes X and Y
        /// on the existing object and never replaces it.
        /// </summary>
        public GraphHandle HpFrequencyHandle
        {
            get
            {
                return hpFrequencyHandle;
            }
            set
            {
                hpFrequencyHandle = value;
                OnPropertyChanged("HpFrequencyHandle");
            }
        }

        public GraphHandle LpFrequencyHandle
        {
            get
            {
                return lpFrequencyHandle;
            }
            set
            {
                lpFrequencyHandle = value;
                OnPropertyChanged("LpFrequencyHandle");
            }
        }

        #endregion Properties
        
        #region Private Methods

        public XoverBodePlot(PlotArea magnitudeArea, PlotArea phaseArea, XOverBandProperty_VM xoverFilterParams)
            : base(magnitudeArea, phaseArea, new XoverFilter(xoverFilterParams))
        {
            // This relies on the base class exposing the filter passed to its constructor as
            // Filter. The typed copy gives access to the filter's Hz and dB handles.
            this.xoverFilter = (XoverFilter)this.Filter;
            this.hpFrequencyHandle = new GraphHandle();
            this.lpFrequencyHandle = new GraphHandle();
			
            this.Filter.ParameterChanged += new Filter.ParameterChangedEventHandler(Filter_ParameterChanged);
            // XoverFilter already computed its coefficients and handles inside its own
            // constructor, before this subscription existed. So the handles are placed once here
            // for the initial values.
            this.graphHandles();
            this._moveHpFrequencyOk = true;
            this._moveLpFrequencyOk = true;
        }

        void Filter_ParameterChanged(object sender, EventArgs e)
        {
            graphHandles();
        }

        /// <summary>
        /// Maps the filter's handles, whose X is a frequency in Hz and whose Y is a magnitude in
        /// dB, through the magnitude area axis by axis, so both handles sit on the drawn magnitude
        /// curve.
        /// </summary>
        private void graphHandles()
        {
            this.LpFrequencyHandle.X = this.magnitudeArea.PlotValue(this.xoverFilter.LpFrequencyHandle.X, PlotsAxis.X);
            this.LpFrequencyHandle.Y = this.magnitudeArea.PlotValue(this.xoverFilter.LpFrequencyHandle.Y, PlotsAxis.Y);
            this.HpFrequencyHandle.X = this.magnitudeArea.PlotValue(this.xoverFilter.HpFrequencyHandle.X, PlotsAxis.X);
            this.HpFrequencyHandle.Y = this.magnitudeArea.PlotValue(this.xoverFilter.HpFrequencyHandle.Y, PlotsAxis.Y);
        }

        public void MoveHpFrequency(Point mouseLocation)
        {
            // A drag that arrives while this handle's previous background update is still running
            // is dropped, not queued. The flag is cleared only in the completion callback, so the
            // next accepted drag uses a later mouse position.
            if (this._moveHpFrequencyOk == true)
            {
                this._moveHpFrequencyOk = false;
                WorkerThreadHelper.RunInBackground(updateHpFrequencyInBG, mouseLocation, updateHpFrequencyDone);
            }
            else
            {
                return;
            }
        }

        private void updateHpFrequencyInBG(object Sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Clamping first means a drag past the plot edge sets the frequency at that edge
            // rather than beyond the plotted range.
            Point spotInArea = clipMouseLocationToPlotArea((Point)(e.Argument));
            // The high pass handle drives LowCutFrequency. Only X matters, and the value is
            // narrowed to float for the view model; XoverFilter's HpFrequency binding reads this
            // value.
            this._xoverBandPropertyVM.LowCutFrequency.RealValue = (float)this.magnitudeArea.RealValue(spotInArea.X, PlotsAxis.X);
        }

        private void updateHpFrequencyDone(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this._moveHpFrequencyOk = true;
        }

        public void MoveLpFrequency(Point mouseLocation)
        {
            if (this._moveLpFrequencyOk == true)
            {
                this._moveLpFrequencyOk = false;
                WorkerThreadHelper.RunInBackground(updateLpFrequencyInBG, mouseLocation, updateLpFrequencyDone);
            }
            else
            {
                return;
            }
        }

        private void updateLpFrequencyInBG(object Sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Point spotInArea = clipMouseLocationToPlotArea((Point)(e.Argument));
            // The low pass handle drives HighCutFrequency, mirroring updateHpFrequencyInBG.
            this._xoverBandPropertyVM.HighCutFrequency.RealValue = (float)this.magnitudeArea.RealValue(spotInArea.X, PlotsAxis.X);
        }

        private void updateLpFrequencyDone(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this._moveLpFrequencyOk = true;
        }

        /// <summary>
        /// Point is a struct, so the caller's value is untouched. Each coordinate is clamped into
        /// 0..plot size; for example, an X of -15 becomes 0, and a Y above YPlotSize becomes
        /// YPlotSize.
        /// </summary>
        private Point clipMouseLocationToPlotArea(Point mouseLocation)
        {
            if (mouseLocation.X < 0) { mouseLocation.X = 0; }
            if (mouseLocation.Y < 0) { mouseLocation.Y = 0; }
            if (mouseLocation.X > this.magnitudeArea.XPlotSize) { mouseLocation.X = this.magnitudeArea.XPlotSize; }
            if (mouseLocation.Y > this.magnitudeArea.YPlotSize) { mouseLocation.Y = this.magnitudeArea.YPlotSize; }

            return mouseLocation;
        }
        #endregion Private Methods
        
        #region Private Members

        private XOverBandProperty_VM _xoverBandPropertyVM;
        private GraphHandle hpFrequencyHandle;
        private GraphHandle lpFrequencyHandle;
        private XoverFilter xoverFilter;
        private bool _moveHpFrequencyOk;
        private bool _moveLpFrequencyOk;
        private const double handleRadius = 3.0;
        #endregion
    }
}
