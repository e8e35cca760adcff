/*
 * Keeps magnitude and phase path geometry in step with a filter, for WPF binding through
 * PropertyChanged. The constructor and every ParameterChanged event rebuild both curves. Each plot
 * area's XSeries goes to the filter for dB magnitude or degree phase, and the results are mapped
 * to plot Y. They are paired with that area's XPlotSeries and joined by line segments into a
 * single PathFigure. Assigning the new collection raises PropertyChanged, so bound paths redraw.
 * AllPassBodePlot reads magnitudeArea and phaseArea to place its handles.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class PlotBode : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name, or does nothing when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Properties

        // Plotted curve in screen locations
        PathFigureCollection magnitudeFigure;
        public PathFigureCollection MagnitudeFigure
        {
            get
            {
                return magnitudeFigure;
            }
            // The whole collection is replaced, not edited in place, so the change notification is
            // what tells bindings to redraw.
            set
            {
                magnitudeFigure = value;
                OnPropertyChanged("MagnitudeFigure");
            }
        }

        // Plotted curve in screen locations
        PathFigureCollection phaseFigure;
        public PathFigureCollection PhaseFigure
        {
            get 
            {
                return phaseFigure;
            }
            set
            {
                phaseFigure = value;
                OnPropertyChanged("PhaseFigure");
            }
        }

        // Filter values
        Filter filter;
        public Filter Filter
        {
            get
            {
                return filter;
            }
            // Neither raises PropertyChanged nor moves the ParameterChanged subscription, which
            // stays on the filter given to the constructor.
            set
            {
                filter = value;
            }
        }

        // Plot dimensions and axis definntion context
	    protected PlotArea magnitudeArea;  
        protected PlotArea phaseArea;  
        #endregion

        #region Constructors

        /// <summary>
        /// Construct Bode plot
        /// </summary>
        /// <param name="magnitudeArea"></param>
        /// <param name="phaseArea"></param>
        /// <param name="filter"></param>
        public PlotBode(PlotArea magnitudeArea, PlotArea phaseArea, Filter filter)
        {
            this.Filter = filter;
            this.magnitudeArea=magnitudeArea;
            this.phaseArea=phaseArea;
            // Subscribed before the first curves are built; a derived class subscribes later, so
            // this handler runs before its handler.
            filter.ParameterChanged += new Filter.ParameterChangedEventHandler(filter_ParameterChanged);
            // Create and store the plot paths
            MagnitudeFigure = graphMagnitude(magnitudeArea.XSeries);
            PhaseFigure = graphPhase(phaseArea.XSeries);
        }
        #endregion

        #region Filter value handler
        void filter_ParameterChanged(object sender, EventArgs e)
        {
            MagnitudeFigure = graphMagnitude(magnitudeArea.XSeries);
            PhaseFigure = graphPhase(phaseArea.XSeries);
        }
        #endregion
        
        #region Private Functions

        /// <summary>
        /// Create all plot components
        /// </summary>
        private PathFigureCollection graphMagnitude(double[] xSeries)
        {
            // Convert from filter space to plot space	
            double[] filterMagnitude = this.Filter.CalcFilterMagnitude_dB(xSeries);

            // Plot Magnitude ------------------------------------------
            bool[] isClipped = magnitudeArea.ComputeClipping(filterMagnitude);
            // The dB values are mapped to plot Y, while X comes from the area's XPlotSeries, which
            // must hold an entry for every element of xSeries.
            double[] plotY = magnitudeArea.PlotSeries(filterMagnitude,PlotsAxis.Y);
            // Index 0 starts the figure, so an empty series would fail here.
            Point curveStart = new Point(magnitudeArea.XPlotSeries[0], plotY[0]);
	        PathFigure magnitude = new PathFigure();
	        magnitude.StartPoint = curveStart;
            // Segment k runs from point k-1 to point k and is left unstroked when point k is
            // clipped. If only index 5 is clipped, the line from 4 to 5 is hidden, but the path
            // still moves there and the line from 5 to 6 is drawn.
            for (int k = 1; k < xSeries.Length; k++)
            {
                magnitude.Segments.Add
                (
                    new LineSegment(
                        new Point(magnitudeArea.XPlotSeries[k], plotY[k]),
                        (!isClipped[k])
                    )
                );
            }

            return new PathFigureCollection
            (
                new List<PathFigure>
                {
                    magnitude
                }
            );
        }

        /// <summary>
        /// Create all plot components
        /// </summary>
        private PathFigureCollection graphPhase(double[] xSeries)
        {
            // Convert from filter space to plot space	
            double[] filterPhase = this.Filter.CalcFilterPhase_deg(xSeries);

            // Plot Phase ----------------------------------------------
            double[] plotY = phaseArea.PlotSeries(filterPhase,PlotsAxis.Y);
            Point curveStart = new Point(phaseArea.XPlotSeries[0], plotY[0]);
	        PathFigure phase = new PathFigure();
	        phase.StartPoint = curveStart;
            // Every phase segment is stroked, because no clipping is computed for the phase curve.
            for (int k = 1; k < xSeries.Length; k++)
            {
                phase.Segments.Add
                (
                    new LineSegment
                    (
                        new Point(phaseArea.XPlotSeries[k],plotY[k]),
                        true
                    )
                );
            }
            // The collection wraps a single figure, as in the magnitude curve.
            return new PathFigureCollection
            (
                new List<PathFigure>
                {
                    phase
                }
            );
        }
    }
    #endregion
}
