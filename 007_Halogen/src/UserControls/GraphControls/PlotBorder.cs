/*
 * Sizes a rectangle to the pixel span of a PlotArea's full data range and publishes it through
 * PlotBorderRect for binding. Both axis limits go through PlotValue, so the border gets the same
 * scaling, offset and clamping as plotted data.
 */
using System.ComponentModel;
using System.Windows;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class PlotBorder : INotifyPropertyChanged
    {
        #region Properties

        private Rect plotBorderRect;
        public Rect PlotBorderRect
        {
            get
            {
                return plotBorderRect;
            }
            set
            {
                plotBorderRect = value;
                OnPropertyChanged("PlotBorderRect");
            }
        }

        #endregion

        #region Constructors

        public PlotBorder(PlotArea plotArea)
        {
            double width = 0, height = 0;
            
            // Xmin maps to pixel 0 and Xmax to XPlotSize, so for a non-empty range the width
            // equals XPlotSize.
            width = plotArea.PlotValue(plotArea.Xmax, PlotsAxis.X) - plotArea.PlotValue(plotArea.Xmin, PlotsAxis.X);
            height = plotArea.PlotValue(plotArea.Ymax, PlotsAxis.Y) - plotArea.PlotValue(plotArea.Ymin, PlotsAxis.Y);

            PlotBorderRect = new Rect(new Size(width, height));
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
