/*
 * Combines the responses of any number of filters into one magnitude curve and one phase curve,
 * drawn in the pixel space of two PlotArea instances. AddFilter adds a filter and subscribes to
 * its change events. Adding a filter, removing one, or a change event rebuilds the affected figure
 * and publishes it through a notifying property for binding. Each filter's series is read index by
 * index against the plot area's XSeries, so every filter must supply at least as many values as
 * that plot area has points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class PlotCompositeBode : INotifyPropertyChanged
    {
        private PathFigureCollection magnitudeFigure;
        public PathFigureCollection MagnitudeFigure
        {
            get
            {
                return magnitudeFigure;
            }
            set
            {
                magnitudeFigure = value;
                OnPropertyChanged("MagnitudeFigure");
            }
        }

        private PathFigureCollection phaseFigure;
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

        #region Constructors

        private List<Filter> filters;
        protected PlotArea magnitudeArea;
        private PlotArea phaseArea;

        public PlotCompositeBode(PlotArea magnitudeArea, PlotArea phaseArea)
        {
            filters = new List<Filter>(); 
            this.magnitudeArea = magnitudeArea;
            this.phaseArea = phaseArea;
        }

        public void AddFilter(Filter filter)
        {
            filters.Add(filter);
            filter.MagnitudeChanged += new Filter.MagnitudeChangedEventHandler(filter_MagnitudeChanged);
            filter.PhaseChanged += new Filter.PhaseChangedEventHandler(filter_PhaseChanged);
            MagnitudeFigure = graphMagnitude();
            PhaseFigure = graphPhase();
        }

        public void RemoveFilter(Filter filter)
        {
            filters.Remove(filter);
            MagnitudeFigure = graphMagnitude();
            PhaseFigure = graphPhase();
        }

        void filter_PhaseChanged(object sender, EventArgs e)
        {
            PhaseFigure = graphPhase();
        }

        void filter_MagnitudeChanged(object sender, EventArgs e)
        {
            MagnitudeFigure = graphMagnitude();
        }

        #endregion
        
        #region PrivateMethods

        /// <summary>
        /// Multiplies the squared magnitudes of all filters at each point and converts the product
        /// to decibels with 10·log10, so the values combine as powers. With no filters the product
        /// stays 1 and the curve sits at 0 dB. Example: two filters each at 0.5 give 0.25, about
        /// -6.02 dB.
        /// </summary>
        private PathFigureCollection graphMagnitude()
        {
            double mag;
            double[] magnitude = new double[magnitudeArea.XSeries.Length];
            for (int i = 0; i < magnitudeArea.XSeries.Length; i++)
            {
                mag = 1;
                foreach (Filter filter in filters)
                {
                    mag *= filter.MagnitudeSquaredSeries[i];
                }
                magnitude[i] = 10 * Math.Log10(mag);
            }

            //Compute clipping
            bool[] clipping = magnitudeArea.ComputeClipping(magnitude);
            
            //PlotThe magnitude
            double[] plotSeries = magnitudeArea.PlotSeries(magnitude, PlotsAxis.Y);
            
            //Graph the magnitude
            PathFigure figure = new PathFigure();
            figure.StartPoint = new Point(magnitudeArea.XPlotSeries[0], plotSeries[0]);
            for (int i = 1; i < magnitude.Length; i++)
            {
                // A segment is left unstroked when both its ends lie beyond the same Y limit,
                // where PlotSeries has clamped them onto the border, so the curve disappears
                // instead of running along the edge. clipping[0] is never read because it has no
                // preceding segment.
                figure.Segments.Add(new LineSegment(new Point(magnitudeArea.XPlotSeries[i], plotSeries[i]), !(clipping[i])));
            }

            return new PathFigureCollection { figure };
        }

        private PathFigureCollection graphPhase()
        {
            double phase;
            double[] deg = new double[phaseArea.XSeries.Length];
            for (int i = 0; i < phaseArea.XSeries.Length; i++)
            {
                phase = 0;
                foreach (Filter filter in filters)
                {
                    phase += filter.PhaseSeries[i];
                }
                // The C# remainder keeps the sign of the dividend, so the sum is first brought
                // into (-360, 360) and then folded into [-180, 180]. For example, 390 becomes 30,
                // -270 becomes 90, and exactly 180 is kept.
                phase %= 360;
                if (Math.Abs(phase) > 180)
                {
                    if (phase > 0)
                        phase -= 360;
                    else
                        phase += 360;
                }
                deg[i] = phase;
            }

            //Plot the phases
            double[] plotSeries = phaseArea.PlotSeries(deg, PlotsAxis.Y);

            //Graph the phases
            PathFigure figure = new PathFigure();
            figure.StartPoint = new Point(phaseArea.XPlotSeries[0], plotSeries[0]);
            for (int i = 1; i < deg.Length; i++)
            {
                // Every phase segment is stroked; unlike the magnitude curve, no clipping is
                // applied.
                figure.Segments.Add(new LineSegment(new Point(phaseArea.XPlotSeries[i], plotSeries[i]), true));
            }

            return new PathFigureCollection { figure };
        }

        #endregion

        #region PropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // dispatch the event
            PropertyChangedEventHandler localEvent = PropertyChanged;
            if (localEvent != null)
                localEvent(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
