/*
 * Builds a bindable collection of axis labels for a PlotArea, one for each value in the axis
 * series that GetAxisSeries returns, each holding the label's pixel position and its text. The
 * first constructor starts the series at the axis minimum and the second at a value the caller
 * chooses. Either way the labels are computed once in the constructor and are not updated if the
 * plot area changes later.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// Allows generation and retrieval of easy-to-use grid labels for a
    /// PlotArea.  Simply create a new PlotGridLabels, set the GridLabels property
    /// to your instance of an ItemsControl's ItemsSource property, and customize the
    /// GridLabelStyle's contents to your needs.
    /// </summary>
    public class PlotGridLabels : INotifyPropertyChanged
    {
        #region Properties

        private ObservableCollection<GridLabelData> gridLabels;
        public ObservableCollection<GridLabelData> GridLabels
        {
            get { return gridLabels; }
            set
            {
                gridLabels = value;
                OnPropertyChanged("GridLabels");
            }
        }

        #endregion

        #region Constructors

        public PlotGridLabels(PlotArea plotArea, PlotsAxis axis, double gridStep)
        {
            if (axis == PlotsAxis.X)
                GridLabels = createGridLabels(plotArea, axis, plotArea.Xmin, gridStep);
            else
                GridLabels = createGridLabels(plotArea, axis, plotArea.Ymin, gridStep);
        }

        public PlotGridLabels(PlotArea plotArea, PlotsAxis axis, double gridStart, double gridStep)
        {
            GridLabels = createGridLabels(plotArea, axis, gridStart, gridStep);
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// GetAxisSeries uses gridStart and gridStep only for a linear scale; for log and octave
        /// scales it returns its own fixed sequence. With start 0, step 10 and a maximum of 45, the
        /// linear series is 0, 10, 20, 30, 40.
        /// </summary>
        private ObservableCollection<GridLabelData> createGridLabels(PlotArea plotArea, PlotsAxis axis, double gridStart, double gridStep)
        {
            double[] series;
            ObservableCollection<GridLabelData> labels = new ObservableCollection<GridLabelData>();
            Point point;
            string name;

            if (axis == PlotsAxis.X)
            {
                series = plotArea.GetAxisSeries(PlotsAxis.X, gridStart, gridStep);

                foreach (double val in series)
                {
                    double freq = (double)val;
                    // X labels sit on pixel row 0 at the horizontal pixel of the value. Values
                    // outside the axis range are clamped by PlotValue onto the nearest edge.
                    point = new Point(plotArea.PlotValue(freq, PlotsAxis.X), 0);
                    // Values of 1000 and above are shown in thousands with a k suffix, so 1250
                    // becomes 1.25k.
                    if (freq >= 1000)
                        name = string.Format("{0}k", freq / 1000);
                    else
                        name = string.Format("{0}", freq);
                    labels.Add(new GridLabelData(point.X, point.Y, name));
                }
            }//if
            else if (axis == PlotsAxis.Y)
            {
                series = plotArea.GetAxisSeries(PlotsAxis.Y, gridStart, gridStep);

                foreach (double val in series)
                {
                    double gain = (double)val;
                    // Y labels sit in pixel column 0 at the flipped vertical pixel that PlotValue
                    // gives, so higher values appear nearer the top.
                    point = new Point(0, plotArea.PlotValue(gain, PlotsAxis.Y));
                    name = string.Format("{0}", gain);
                    labels.Add(new GridLabelData(point.X, point.Y, name));
                }
            }

            return labels;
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
