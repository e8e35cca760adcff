/*
 * Draws an all-pass filter's Bode plot through PlotBode and adds three draggable handles on the
 * phase area: the centre frequency and one bandwidth handle on each side. When the filter raises
 * ParameterChanged, the base class rebuilds both curves. This class then maps the handles from
 * filter space to phase-area coordinates and hides a bandwidth handle that lands on the left or
 * right plot edge. MoveFrequency and MoveBandwidth pass each drag to a background worker, which
 * clips the point, converts it to a real value and writes Frequency or Bandwidth on
 * AllPassFilterPropertyVM. A flag per handle kind drops further drags until the worker completes.
 * The constructor does not assign AllPassFilterPropertyVM, so it must be set before any move.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class AllPassBodePlot : PlotBode
    {
        // Fixed handle values -------------------------------------------
        private const double frequencyRadius = 3.0;
        private const double bwRadius = 2.0;
        /// <summary>
        /// Each flag is false while its worker runs; drags of that handle kind are discarded until
        /// the completion callback sets it back.
        /// </summary>
        private bool _moveFrequencyOk;
        private bool _moveBandwidthOk;

        public AllPassFilterProperty_VM AllPassFilterPropertyVM
        {
            get;
            set;
        }

        // Frequency
        GraphHandle frequencyHandle;
        /// <summary>
        /// Position in phase-area coordinates, updated in place by graphHandles.
        /// </summary>
        public GraphHandle FrequencyHandle
        {
            get
            {
                return frequencyHandle;
            }
            set
            {
                frequencyHandle = value;
                OnPropertyChanged("FrequencyHandle");
            }
        }

        // Bandwidth - left side	
        GraphHandle bwLeftHandle;
        public GraphHandle BwLeftHandle
        {
            get
            {
                return bwLeftHandle;
            }
            set
            {
                bwLeftHandle = value;
                OnPropertyChanged("BwLeftHandle");
            }
        }

        // Bandwidth - right side	
        GraphHandle bwRightHandle;
        public GraphHandle BwRightHandle
        {
            get
            {
                return bwRightHandle;
            }
            set
            {
                bwRightHandle = value;
                OnPropertyChanged("BwRightHandle");
            }
        }

        // Which side to adjust bandwidth on
        public enum BwHandleSide
        {
            Left = 0, 
            Right
        }

        // Filter values
        AllPassFilter allPassFilter;

        #region Constructors

        /// <summary>
        /// Construct Bode plot
        /// </summary>
        /// <param name="magnitudeArea"></param>
        /// <param name="phaseArea"></param>
        /// <param name="allPassFilterParams"></param>
        public AllPassBodePlot(PlotArea magnitudeArea, PlotArea phaseArea, AllPassFilterProperty_VM allPassFilterParams)
            : base(magnitudeArea, phaseArea, new AllPassFilter(allPassFilterParams))
        {
            // Typed reference to the filter the base class stores, used to read the handle
            // positions in filter units.
            allPassFilter = (AllPassFilter) (this.Filter);
            frequencyHandle = new GraphHandle();
            bwLeftHandle = new GraphHandle();
            bwRightHandle = new GraphHandle();
            // Subscribed after the base class's handler, so the curves are rebuilt before the
            // handles move.
            this.Filter.ParameterChanged += new Filter.ParameterChangedEventHandler(Filter_ParameterChanged);
            graphHandles();
            _moveFrequencyOk = true;
            _moveBandwidthOk = true;
        }
        #endregion

        void Filter_ParameterChanged(object sender, EventArgs e)
        {
            graphHandles();
        }

        /// <summary>
        /// Converts all three handles from filter units to phase-area coordinates with PlotValue;
        /// visibility for the bandwidth handles is decided after their position is known.
        /// </summary>
        private void graphHandles()
        {
            // Frequency
            FrequencyHandle.X = phaseArea.PlotValue(allPassFilter.FrequencyHandle.X, PlotsAxis.X);
            FrequencyHandle.Y = phaseArea.PlotValue(allPassFilter.FrequencyHandle.Y, PlotsAxis.Y);

            // Bandwidth - left side
            BwLeftHandle.X = phaseArea.PlotValue(allPassFilter.BwLeftHandle.X, PlotsAxis.X);
            BwLeftHandle.Y = phaseArea.PlotValue(allPassFilter.BwLeftHandle.Y, PlotsAxis.Y);
            // Clip to low frequency
            if (BwLeftHandle.X == 0.0)
            {
                // Only an exact X of 0.0 counts as the left edge and hides the handle regardless
                // of the filter's flag; any other position takes the filter's own visibility.
                BwLeftHandle.Visible = false;
            }
            else
            {
                BwLeftHandle.Visible = allPassFilter.BwLeftHandle.Visible;
            }

            // Bandwidth - right side
            BwRightHandle.X = phaseArea.PlotValue(allPassFilter.BwRightHandle.X, PlotsAxis.X);
            BwRightHandle.Y = phaseArea.PlotValue(allPassFilter.BwRightHandle.Y, PlotsAxis.Y);
            // Clip to high frequency
            if (BwRightHandle.X == phaseArea.XPlotSize)
            {
                // Likewise, a right handle whose X equals XPlotSize exactly is hidden; otherwise
                // the filter's visibility is used.
                BwRightHandle.Visible = false;
            }
            else
            {
                BwRightHandle.Visible = allPassFilter.BwRightHandle.Visible;
            }
        }

        #region Public Functions

        /// <summary>
        /// Move frequency handle to new location
        /// </summary>
        /// <param name="mouseLocation"></param>
        public void MoveFrequency(Point mouseLocation)
        {
            if (_moveFrequencyOk)
            {
                _moveFrequencyOk = false;
                WorkerThreadHelper.RunInBackground(
                    new WorkerThreadHelper.BackGroundMethod(updateFrequencyInBG),
                    mouseLocation, 
                    new WorkerThreadHelper.BackGroundDoneNotification(updateFrequencyDone)
                );
            }
        }
        /// <summary>
        /// Runs on the worker; only the X coordinate matters, converted through the phase area's
        /// axis to the new centre frequency.
        /// </summary>
        void updateFrequencyInBG(System.Object Sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Point mouseLocation = clipMouseLocationToPlotArea((Point) e.Argument);
            AllPassFilterPropertyVM.Frequency.RealValue = (float) (phaseArea.RealValue(mouseLocation.X, PlotsAxis.X)); 
        }

        void updateFrequencyDone(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Re-enables MoveFrequency.
            _moveFrequencyOk = true;
        }


        /// <summary>
        /// Carries the position and side to the bandwidth worker, which is started with a null
        /// argument; it is written only while no bandwidth worker runs, because later drags are
        /// dropped before reaching it.
        /// </summary>
        MoveBandwidthArgs _moveBwArgs;

        private struct MoveBandwidthArgs
        {
            public Point mouseLocation;
            public BwHandleSide side;
        }

        /// <summary>
        /// Move bandwidth handle to new location
        /// </summary>
        /// <param name="mouseLocation"></param>
        /// <param name="side"></param>
        public void MoveBandwidth(Point mouseLocation, BwHandleSide side)
        {
            // Only one bandwidth worker at a time; a drag while one is running is ignored.
            if (_moveBandwidthOk)
            {
                _moveBandwidthOk = false;
                _moveBwArgs.mouseLocation = mouseLocation;
                _moveBwArgs.side = side;
                WorkerThreadHelper.RunInBackground(
                    new WorkerThreadHelper.BackGroundMethod(updateBandwidthInBG),
                    null,
                    new WorkerThreadHelper.BackGroundDoneNotification(updateBandwidthDone)
                );
            }
        }

        void updateBandwidthInBG(System.Object Sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Point mouseLocation = clipMouseLocationToPlotArea(_moveBwArgs.mouseLocation);
            double bw = phaseArea.RealValue(mouseLocation.X, PlotsAxis.X);
            double frequency = AllPassFilterPropertyVM.Frequency.RealValue;
            // A handle dragged past the centre frequency onto the wrong side is pinned to the
            // frequency, so the ratio below becomes 1 and the bandwidth becomes 0.
            if ((_moveBwArgs.side == BwHandleSide.Left) && (bw > frequency) ||
                (_moveBwArgs.side == BwHandleSide.Right) && (bw < frequency))
            {
                bw = frequency;
            }
            // The bandwidth is twice the octave distance between centre and handle. For a
            // frequency of 1000, a left handle at 500 gives 2 * log2(1000 / 500) = 2, and a right
            // handle at 2000 gives 2 * log2(2000 / 1000) = 2 as well.
            double bandwidthRange;
            if (_moveBwArgs.side == BwHandleSide.Left)
            {
                // Left side
                bandwidthRange = 2.0 * Math.Log(frequency / bw, 2.0);
            }
            else
            {
                // Right side
                bandwidthRange = 2.0 * Math.Log(bw / frequency, 2.0);
            }
            AllPassFilterPropertyVM.Bandwidth.RealValue = (float) bandwidthRange;
        }

        void updateBandwidthDone(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Re-enables MoveBandwidth.
            _moveBandwidthOk = true;
        }

        /// <summary>
        /// Clamps X to [0, magnitudeArea.XPlotSize] and Y to [0, magnitudeArea.YPlotSize]; the
        /// point is a struct copy, so the caller's value is unchanged.
        /// </summary>
        Point clipMouseLocationToPlotArea(Point mouseLocation)
        {
            // Clip to left side
            if (mouseLocation.X < 0.0)
            {
                mouseLocation.X = 0.0;
            }

            // Clip to top side
            if (mouseLocation.Y < 0.0)
            {
                mouseLocation.Y = 0.0;
            }

            // Clip to right side
            if (mouseLocation.X > magnitudeArea.XPlotSize)
            {
                mouseLocation.X = magnitudeArea.XPlotSize;
            }

            // Clip to bottom side
            if (mouseLocation.Y > magnitudeArea.YPlotSize)
            {
                mouseLocation.Y = magnitudeArea.YPlotSize;
            }
            return mouseLocation;
        }
        #endregion
    }
}
