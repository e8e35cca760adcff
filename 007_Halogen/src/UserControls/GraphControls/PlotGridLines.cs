/*
 * Builds grid lines for one axis of a PlotArea as a collection of open path figures, one straight
 * line per grid value. Lines span the full plot height for the X axis and the full width for the Y
 * axis. Grid values come from the plot area's axis series and are converted to pixels with
 * PlotValue, except on an octave X scale, which uses evenly spaced pixel divisions instead. The
 * lines are built once in the constructor and published through GridLines for binding.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class PlotGridLines : INotifyPropertyChanged
    {
        #region Properties


        private PathFigureCollection gridLines;
        public PathFigureCollection GridLines
        {
            get { return gridLines; }
            set
            {
                gridLines = value;
                OnPropertyChanged("GridLines");
            }
        }

        #endregion

        #region Constructors

        public PlotGridLines(PlotArea plotArea, PlotsAxis axis, double gridStep)
        {
            if (axis == PlotsAxis.X)
                GridLines = createGridLines(plotArea, axis, plotArea.Xmin, gridStep);
            else
                GridLines = createGridLines(plotArea, axis, plotArea.Ymin, gridStep);
        }

        public PlotGridLines(PlotArea plotArea, PlotsAxis axis, double gridStart, double gridStep)
        {
            GridLines = createGridLines(plotArea, axis, gridStart, gridStep);
        }

        #endregion

        #region PrivateMethods

        private PathFigureCollection createGridLines(PlotArea plotArea, PlotsAxis axis, double gridStart, double gridStep)
        {
            double[] series;
            PathFigureCollection figures = new PathFigureCollection();
            PathSegmentCollection segment = new PathSegmentCollection();
            double y = 0;
            if (axis == PlotsAxis.X)
            {
                if (plotArea.XScale == PlotScales.Octave)
                {
                    // GetPlotDivisions already returns pixel positions, so no PlotValue conversion
                    // follows, and gridStart and gridStep are ignored here. The spacing is the
                    // integer part of XPlotSize divided by the count, so a 610-pixel plot gives
                    // 20, 40, … 600, with no line at pixel 0.
                    series = plotArea.GetPlotDivisions(30);
                }
                else
                {
                    series = plotArea.GetAxisSeries(PlotsAxis.X, gridStart, gridStep);

                    // The real values are overwritten in place with their pixel positions, which
                    // PlotValue clamps into the plot.
                    for (int i = 0; i < series.Length; i++)
                        series[i] = plotArea.PlotValue(series[i], PlotsAxis.X);
                }

                foreach (double val in series)
                {
                    double x = (double)val;
                    segment = new PathSegmentCollection();
                    segment.Add(new LineSegment(new Point(x, plotArea.YPlotSize), true));
                    // Each line is its own unclosed figure, running from the top edge at (x, 0)
                    // down to YPlotSize.
                    figures.Add(new PathFigure(new Point(x, 0), segment, false));
                }
            }//if
            else if (axis == PlotsAxis.Y)
            {
                series = plotArea.GetAxisSeries(PlotsAxis.Y, gridStart, gridStep);

                foreach (double val in series)
                {
                    double ydb = (double)val;
                    y = plotArea.PlotValue(ydb, PlotsAxis.Y);

                    segment = new PathSegmentCollection();
                    segment.Add(new LineSegment(new Point(plotArea.XPlotSize, y), true));
                    figures.Add(new PathFigure(new Point(0, y), segment, false));
                }
            }

            return figures;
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
