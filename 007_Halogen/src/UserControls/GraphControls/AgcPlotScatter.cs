/*
 * Draws an AGC scatter curve with two draggable handles, target and ratio, on one plot area, and
 * turns drags on those handles back into AGC view-model values. The base PlotScatter redraws the
 * curve when the scatter raises ParameterChanged. This class also listens to that event and maps
 * the scatter's handle positions into plot coordinates with PlotValue. MoveTarget and MoveRatio
 * hand each drag to a background worker, which clips the point, converts it with RealValue and
 * writes the result to the view model. A flag per handle drops further drags until the worker's
 * completion callback clears it. AgcPropertyVM must be set before any move, because the worker
 * reads it.
 */
using System;
using System.Windows;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class AgcPlotScatter : PlotScatter
    {
        // Fixed values
        private const double radius = 3.0;
        /// <summary>
        /// Set to false while a target update runs in the background and back to true when it
        /// completes; drags that arrive in between are dropped, not queued.
        /// </summary>
        private bool _moveTargetOk;
        private bool _moveRatioOk;

        /// <summary>
        /// Property - AGC property VM reference
        /// </summary>
        private AgcProperty_VM _agcPropertyVM;
        public AgcProperty_VM AgcPropertyVM
        {
            get { return _agcPropertyVM; }
            // Stores the reference that the background updates read, and also passes the same view
            // model to the scatter through SetBindings.
            set 
            {
                _agcPropertyVM = value;
                agcScatter.SetBindings(value);
            }
        }

        // Scatter values
        AgcScatter agcScatter;

        // Target
        GraphHandle targetHandle;
        /// <summary>
        /// Handle position in plot coordinates; graphHandles writes X and Y onto the existing
        /// object, so this setter's notification fires only when a whole new handle is assigned.
        /// </summary>
        public GraphHandle TargetHandle
        {
            get
            {
                return targetHandle;
            }
            set
            {
                targetHandle = value;
                OnPropertyChanged("TargetHandle");
            }
        }

        // Ratio
        GraphHandle ratioHandle;
        public GraphHandle RatioHandle
        {
            get
            {
                return ratioHandle;
            }
            set
            {
                ratioHandle = value;
                OnPropertyChanged("RatioHandle");
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plotArea"></param>
        public AgcPlotScatter(PlotArea plotArea)
            : base(plotArea, new AgcScatter())
        {
            // The base constructor stores the AgcScatter passed to it as Scatter, so this cast
            // keeps a typed reference for reading its handle positions.
            agcScatter = (AgcScatter)(this.Scatter);
            targetHandle = new GraphHandle();
            ratioHandle = new GraphHandle();
            // The base constructor subscribed first, so on each parameter change the curve is
            // rebuilt before the handles are repositioned.
            this.Scatter.ParameterChanged += new Scatter.ParameterChangedEventHandler(Scatter_ParameterChanged);
            // Places the handles once now, because no change event has fired yet.
            graphHandles();
            _moveTargetOk = true;
            _moveRatioOk = true;
        }

        void Scatter_ParameterChanged(object sender, EventArgs e)
        {
            graphHandles();
        }

        private void graphHandles()
        {
            // Each coordinate is converted separately from scatter units to plot units along its
            // own axis.
            TargetHandle.X = plotArea.PlotValue(agcScatter.TargetHandle.X, PlotsAxis.X);
            TargetHandle.Y = plotArea.PlotValue(agcScatter.TargetHandle.Y, PlotsAxis.Y);
            RatioHandle.X = plotArea.PlotValue(agcScatter.RatioHandle.X, PlotsAxis.X);
            RatioHandle.Y = plotArea.PlotValue(agcScatter.RatioHandle.Y, PlotsAxis.Y);
        }

        /// <summary>
        /// Move target handle to new location
        /// </summary>
        /// <param name="mouseLocation"></param>
        public void MoveTarget(Point mouseLocation)
        {
            // Only one target worker runs at a time; while the flag is false the new mouse
            // position is discarded.
            if (_moveTargetOk)
            {
                _moveTargetOk = false;
                WorkerThreadHelper.RunInBackground(
                    new WorkerThreadHelper.BackGroundMethod(updateTargetInBG),
                    mouseLocation, 
                    new WorkerThreadHelper.BackGroundDoneNotification(updateTargetDone)
                );
            }
        }

        /// <summary>
        /// Runs on the worker; only the drag's X coordinate sets the target, and its Y position is
        /// ignored for this handle.
        /// </summary>
        void updateTargetInBG(System.Object Sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Clipping first makes a drag past the plot edge map to the edge value instead of a
            // value beyond the axis.
            Point mouseLocation = clipMouseLocationToPlotArea((Point) e.Argument);
            _agcPropertyVM.Target.RealValue = (float)plotArea.RealValue(mouseLocation.X, PlotsAxis.X);
        }

        void updateTargetDone(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Re-enables MoveTarget; until this runs, every target drag is ignored.
            _moveTargetOk = true;
        }

        /// <summary>
        /// Move ratio handle to new location
        /// </summary>
        /// <param name="mouseLocation"></param>
        public void MoveRatio(Point mouseLocation)
        {
            if (_moveRatioOk)
            {
                _moveRatioOk = false;
                WorkerThreadHelper.RunInBackground(
                    new WorkerThreadHelper.BackGroundMethod(updateRatioInBG),
                    mouseLocation,
                    new WorkerThreadHelper.BackGroundDoneNotification(updateRatioDone)
                );
            }
        }

        void updateRatioInBG(System.Object Sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Point mouseLocation = clipMouseLocationToPlotArea((Point) e.Argument);
            double threshold = plotArea.RealValue(mouseLocation.Y, PlotsAxis.Y);
            // With target T and threshold read from Y, ratio = -T / (threshold - T); for T = -20
            // and threshold = -10 this gives 20 / 10 = 2. When threshold equals T the divisor is
            // zero, so the double division gives an infinity, or NaN if T is also zero.
            _agcPropertyVM.Ratio.RealValue = (float)(-(double)_agcPropertyVM.Target.RealValue / (threshold - (double)_agcPropertyVM.Target.RealValue));
        }

        void updateRatioDone(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Re-enables MoveRatio once the ratio worker has finished.
            _moveRatioOk = true;
        }

        /// <summary>
        /// Clamps X to [0, XPlotSize] and Y to [0, YPlotSize]; with a 200 by 100 area, (-5, 120)
        /// becomes (0, 100). Point is a struct, so the caller's value is not changed.
        /// </summary>
        Point clipMouseLocationToPlotArea(Point mouseLocation)
        {
            // Clip at low frequency edge
            if (mouseLocation.X < 0.0)
            {
                mouseLocation.X = 0.0;
            }

            // Clip at low edge
            if (mouseLocation.Y < 0.0)
            {
                mouseLocation.Y = 0.0;
            }

            // Clip at right frequency edge
            if (mouseLocation.X > plotArea.XPlotSize) 
            {
                mouseLocation.X = plotArea.XPlotSize;
            }

            // Clip at high edge
            if (mouseLocation.Y > plotArea.YPlotSize)
            {
                mouseLocation.Y = plotArea.YPlotSize;
            }
            return mouseLocation;
        }
    }
}
