/*
 * Turns a Scatter's X and Y series into one WPF PathFigure in plot coordinates and republishes it
 * through ScatterFigure. This happens at construction and whenever the scatter raises
 * ParameterChanged. Points are joined in series order. The scatter's Stroke array decides which
 * connecting segments are drawn, so clearing a flag leaves a gap in the curve.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class PlotScatter : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // Plotted curve in screen locations
        PathFigureCollection scatterFigure;
        public PathFigureCollection ScatterFigure
        {
            get
            {
                return scatterFigure;
            }
            set
            {
                scatterFigure = value;
                OnPropertyChanged("ScatterFigure");
            }
        }

        // Scatter values
        Scatter scatter;
        public Scatter Scatter
        {
            get
            {
                return scatter;
            }
            set
            {
                // Does not notify or move the ParameterChanged subscription, which stays on the
                // scatter passed to the constructor.
                scatter = value;
            }
        }

        // Plot dimensions and axis definntion context
        protected PlotArea plotArea;

        /// <summary>
        /// Construct scatter plot
        /// </summary>
        /// <param name="plotArea"></param>
        /// <param name="scatter"></param>
        public PlotScatter(PlotArea plotArea, Scatter scatter)
        {
            // Must be assigned before graphScatter runs, because that method reads this.scatter.
            this.Scatter = scatter;
            this.plotArea = plotArea;
            // Built once here, before subscribing, so the first figure exists without a change
            // event.
            ScatterFigure = graphScatter();
            scatter.ParameterChanged += new Scatter.ParameterChangedEventHandler(scatter_ParameterChanged);
        }

        void scatter_ParameterChanged(object sender, EventArgs e)
        {
            // Rebuilds the whole figure; the assignment raises PropertyChanged for the binding.
            ScatterFigure = graphScatter();
        }

        /// <summary>
        /// Create all plot components
        /// </summary>
        private PathFigureCollection graphScatter()
        {
	    double[] plotX = plotArea.PlotSeries(this.scatter.XSeries,PlotsAxis.X);
            double[] plotY = plotArea.PlotSeries(this.scatter.YSeries,PlotsAxis.Y);
            // This local PathFigure shadows the scatter field, so the field is reached through
            // this.scatter below.
            PathFigure scatter = new PathFigure();
            scatter.StartPoint = new Point(plotX[0], plotY[0]);
            // Stroke[k] controls the segment from point k-1 to point k, so Stroke[0] is never
            // read. plotY and Stroke need at least as many entries as plotX, and at least one
            // point is needed for StartPoint.
            for (int k = 1; k < plotX.Length; k++)
            {
                scatter.Segments.Add
                (
                    new LineSegment(
                        new Point(plotX[k], plotY[k]),
                        this.scatter.Stroke[k]
                    )
                );
            }
            return new PathFigureCollection
            (
                new List<PathFigure>
                {
                    scatter
                }
            );
        }
    }
}
