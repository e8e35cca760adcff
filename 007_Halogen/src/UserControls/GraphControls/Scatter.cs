/*
 * Abstract base for the data behind a scatter curve: parallel arrays of X values, Y values and
 * per-point stroke flags. Its ParameterChanged event is what PlotScatter and AgcPlotScatter listen
 * to in order to redraw. The array setters raise no event, so a change reaches the plots only when
 * OnParameterChanged is called. Because it derives from DependencyObject, each instance belongs to
 * the thread that created it.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public abstract class Scatter : DependencyObject, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Parameter change notification
        public delegate void ParameterChangedEventHandler(object sender, EventArgs e);
        public event ParameterChangedEventHandler ParameterChanged;
        /// <summary>
        /// Raises ParameterChanged with this object as sender; with no subscribers nothing happens.
        /// </summary>
        protected virtual void OnParameterChanged(EventArgs e)
        {
            if (ParameterChanged != null)
            {
                ParameterChanged(this, e);
            }
        }
        #endregion

        #region Properties
        // X values of the scatter points
        double[] xSeries;
        public double[] XSeries
        {
            get
            {
                return xSeries;
            }
            set
            {
                xSeries = value;
            }
        }

        // Y values of the scatter points
        double[] ySeries;
        public double[] YSeries
        {
            get
            {
                return ySeries;
            }
            set
            {
                ySeries = value;
            }
        }

        // Whether the segment leading to each point is drawn
        bool[] stroke;
        /// <summary>
        /// Stroke[k] governs the segment that ends at point k; PlotScatter never reads index 0.
        /// </summary>
        public bool[] Stroke
        {
            get
            {
                return stroke;
            }
            set
            {
                stroke = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves all three arrays null until a derived class or caller sets them.
        /// </summary>
        protected Scatter()
        {
        }
        #endregion
    }
}
