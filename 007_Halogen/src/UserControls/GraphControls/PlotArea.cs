using System;
using System.ComponentModel;
using System.Windows;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// A really simple graphing class.
    /// Does all the heavy lifting needed for displaying 2-D graphs
    /// </summary>
    public class PlotArea : INotifyPropertyChanged
    {
        #region Properties

        //X Values
        private double xMin;
        public double Xmin
        {
            get { return xMin; }
            set
            {
                xMin = value;
                OnPropertyChanged("Xmin");
            }
        }
        private double xMax;
        public double Xmax
        {
            get { return xMax; }
            set
            {
                xMax = value;
                OnPropertyChanged("Xmax");
            }
        }

        //Y Values
        private double yMin;
        public double Ymin
        {
            get { return yMin; }
            set
            {
                yMin = value;
                OnPropertyChanged("Ymin");
            }
        }
        private double yMax;
        public double Ymax
        {
            get { return yMax; }
            set
            {
                yMax = value;
                OnPropertyChanged("Ymax");
            }
        }

        //Scale types
        private PlotScales xScale;
        public PlotScales XScale
        {
            get { return xScale; }
            set
            {
                xScale = value;
                OnPropertyChanged("XScale");
            }
        }
        private PlotScales yScale;
        public PlotScales YScale
        {
            get { return yScale; }
            set
            {
                yScale = value;
                OnPropertyChanged("YScale");
            }
        }

        //Local minimums and maximums
        private double xScaledMin;
        public double XScaledMin
        {
            get { return xScaledMin; }
            set
            {
                xScaledMin = value;
                OnPropertyChanged("XScaledMin");
            }
        }
        private double xScaledMax;
        public double XScaledMax
        {
            get { return xScaledMax; }
            set
            {
                xScaledMax = value;
                OnPropertyChanged("XScaledMax");
            }
        }
        private double yScaledMin;
        public double YScaledMin
        {
            get { return yScaledMin; }
            set
            {
                yScaledMin = value;
                OnPropertyChanged("YScaledMin");
            }
        }
        private double yScaledMax;
        public double YScaledMax
        {
            get { return yScaledMax; }
            set
            {
                yScaledMax = value;
                OnPropertyChanged("YScaledMax");
            }
        }

        private double xPlotSize;
        public double XPlotSize
        {
            get { return xPlotSize; }
            set
            {
                xPlotSize = value;
                OnPropertyChanged("XPlotSize");
            }
        }
        private double yPlotSize;
        public double YPlotSize
        {
            get { return yPlotSize; }
            set
            {
                yPlotSize = value;
                OnPropertyChanged("YPlotSize");
            }
        }

        //Real x values of the series
        private double[] xSeries;
        public double[] XSeries
        {
            get { return xSeries; }
            set
            {
                xSeries = value;
                OnPropertyChanged("XSeries");
            }
        }

        //X-series for plotting
        private double[] xPlotSeries;
        public double[] XPlotSeries
        {
            get { return xPlotSeries; }
            set
            {
                xPlotSeries = value;
                OnPropertyChanged("XPlotSeries");
            }
        }

        private Rect plotBorderRect;
        public Rect PlotBorderRect
        {
            get { return plotBorderRect; }
            set
            {
                plotBorderRect = value;
                OnPropertyChanged("PlotBorderRect");
            }
        }

        #endregion

        #region Internal Properties

        private double xScaledSize;
        private double yScaledSize;
        private double xExpander;
        private double yExpander;
        private int points;

        #endregion

        #region Constructor Methods

        /// <summary>
        /// Create plot with default points to the xPlotSize
        /// </summary>
        /// <param name="xMin"></param>
        /// <param name="xMax"></param>
        /// <param name="yMin"></param>
        /// <param name="yMax"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="xPlotSize"></param>
        /// <param name="yPlotSize"></param>
        /// <param name="points"></param>
        /// <param name="enforceMaxLessThanMin"></param>
        public PlotArea(double xMin, double xMax, double yMin, double yMax, PlotScales xScale, PlotScales yScale, double xPlotSize, double yPlotSize
          , int points, bool enforceMaxLessThanMin = true)
        {
            if (points < 2)
                points = 2;
            this.points = points;

            //Optionally enforce the minimums to be less than the maximums
            if (enforceMaxLessThanMin)
            {
                double swap = 0;
                if (xMax < xMin)
                {
                    swap = xMax;
                    xMax = xMin;
                    xMin = swap;
                }
                if (yMax < yMin)
                {
                    swap = yMax;
                    yMax = yMin;
                    yMin = swap;
                }
            } //if

            //Adjust the Xmin and Xmax to be > 0 if the scale is log or octave
            if (xScale == PlotScales.Log || xScale == PlotScales.Octave)
            {
                if (xMin <= 0)
                    xMin = 0.0001;
                if (xMax <= 0)
                    xMax = 0.0001;
            }
            if (yScale == PlotScales.Log || yScale == PlotScales.Octave)
            {
                if (yMin <= 0)
                    yMin = 0.0001;
                if (yMax <= 0)
                    yMax = 0.0001;
            }

            //Store user property
            Xmin = xMin; Xmax = xMax; Ymin = yMin; Ymax = yMax;
            XScale = xScale; YScale = yScale;
            XPlotSize = xPlotSize; YPlotSize = yPlotSize;

            //Find scaled min's and max's
            XScaledMax = scaleValue(xMax, xScale);
            XScaledMin = scaleValue(xMin, xScale);

            YScaledMax = scaleValue(yMax, yScale);
            YScaledMin = scaleValue(yMin, yScale);

            //Find scaled size
            xScaledSize = XScaledMax - XScaledMin;
            yScaledSize = YScaledMax - YScaledMin;

            //Find how much we need to expand the plot to fit
            xExpander = xPlotSize / xScaledSize;
            yExpander = yPlotSize / yScaledSize;

            //Create the border and our x series
            PlotBorderRect = new Rect(new Size(XPlotSize, YPlotSize));
            XPlotSeries = createXPlotSeries();
            XSeries = createXSeries(XPlotSeries);
        }

        #endregion

        #region Conversion Methods

        /// <summary>
        /// Scale a value based on the desired scale
        /// </summary>
        /// <param name="value"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        private double scaleValue(double value, PlotScales scale)
        {
            //Do appropriate scaling
            if (scale == PlotScales.Log)
                value = Math.Log10(value);
            else if (scale == PlotScales.Octave)
                value = Math.Log(value, 2);

            return value;
        }

        /// <summary>
        /// Reverse the scaling process
        /// </summary>
        /// <param name="value"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        private double unscaleValue(double value, PlotScales scale)
        {
            //Do appropriate scaling
            if (scale == PlotScales.Log)
                value = Math.Pow(10, value);
            else if (scale == PlotScales.Octave)
                value = Math.Pow(2, value);

            return value;
        }

        #endregion

        #region Plot Methods

        /// <summary>
        /// Takes a value and plots it.
        /// </summary>
        /// <param name="realValue"></param>
        /// <param name="axis"></param>
        public double PlotValue(double realValue, PlotsAxis axis)
        {
            double plotValue;

            if (axis == PlotsAxis.X)
            {
                //Scale the value
                plotValue = scaleValue(realValue, XScale);

                //This is why lower values always appear on the left, higher values on the right
                plotValue -= XScaledMin;

                //This expands all the points out to the max pixels.
                plotValue *= xExpander;

                //Enforce constraints
                if (plotValue > XPlotSize)
                    plotValue = XPlotSize;
                if (plotValue < 0)
                    plotValue = 0;

            } //if
            else
            {
                //Scale the value
                plotValue = scaleValue(realValue, YScale);

                //This is why lower values always appear lower, higher values higher
                plotValue -= YScaledMin;

                //This expands all the points out to the max pixels available.
                plotValue *= yExpander;

                //Enforce constraints
                if (plotValue > YPlotSize)
                    plotValue = YPlotSize;
                if (plotValue < 0)
                    plotValue = 0;

                //This flips the plotValue so lower values land
                //low on the graph, and higher values high
                plotValue = YPlotSize - plotValue;
            } //else

            return plotValue;
        }

        public bool[] ComputeClipping(double[] ySeries)
        {
            bool[] clipping = new bool[ySeries.Length];

            clipping[0] = ySeries[0] < Ymin;

            //Determine clipping
            for (int i = 1; i < ySeries.Length; i++)
            {
                clipping[i] = (ySeries[i - 1] < Ymin && ySeries[i] < Ymin)
                                || (ySeries[i - 1] > Ymax && ySeries[i] > Ymax);
            } //for

            return clipping;
        }

        /// <summary>
        /// Takes a plotted value and unplots it to retrive the true value
        /// </summary>
        /// <param name="plotValue"></param>
        /// <param name="axis"></param>
        public double RealValue(double plotValue, PlotsAxis axis)
        {
            double value;

            if (axis == PlotsAxis.X)
            {
                //Convert x pixels to x value
                value = plotValue / xExpander;

                value += XScaledMin;

                //Reverse the scaling
                value = unscaleValue(value, XScale);

            } //if
            else
            {
                //Reverse the effect of PlotValue subtracting the YPlotSize
                plotValue = YPlotSize - plotValue;

                //Convert y pixels to y value
                value = plotValue / yExpander;

                value += YScaledMin;

                //Reverse the scaling
                value = unscaleValue(value, YScale);

            } //else

            return value;
        }

        /// <summary>
        /// Takes a series of plotted values and retrieves the true values
        /// </summary>
        /// <param name="plotSeries"></param>
        /// <param name="axis"></param>
        /// <returns></returns>
        public double[] RealSeries(double[] plotSeries, PlotsAxis axis)
        {
            double[] realSeries = new double[plotSeries.Length];

            for (int i = 0; i < plotSeries.Length; i++)
            {
                realSeries[i] = RealValue(plotSeries[i], axis);
            } //for

            return realSeries;
        }

        public double[] PlotSeries(double[] realSeries, PlotsAxis axis)
        {
            double[] plotSeries = new double[realSeries.Length];

            for (int i = 0; i < realSeries.Length; i++)
            {
                plotSeries[i] = PlotValue(realSeries[i], axis);
            } //for

            return plotSeries;
        }

        #endregion

        #region Supporting Methods

        private double[] createXPlotSeries()
        {
            double[] plotSeries = new double[points];

            double step = XPlotSize / (points - 1);

            for (int i = 0; i < points; i++)
                plotSeries[i] = (i * step);

            return plotSeries;
        }

        private double[] createXSeries(double[] xPlotSeries)
        {
            return RealSeries(xPlotSeries, PlotsAxis.X);
        }

        /// <summary>
        /// Returns a real axis value series for the input axis.
        /// For xAxis, start and step apply to the linear scale
        /// For yAxis, start and step apply to the linear scale
        /// </summary>
        /// <param name="axis"></param>
        /// <param name="start"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        public double[] GetAxisSeries(PlotsAxis axis, double start, double step)
        {
            double[] series;

            if (axis == PlotsAxis.X)
            {
                if (XScale == PlotScales.Linear)
                    series = getLinearSeries(Xmin, Xmax, start, step);
                else if (XScale == PlotScales.Log)
                    series = getLogSeries(Xmin, Xmax);
                else
                    series = getIsoOneThirdOctaveSeries(Xmin, Xmax);
            } //if
            else
            {
                if (YScale == PlotScales.Linear)
                    series = getLinearSeries(Ymin, Ymax, start, step);
                else if (YScale == PlotScales.Log)
                    series = getLogSeries(Ymin, Ymax);
                else
                    series = getIsoOneThirdOctaveSeries(Ymin, Ymax);
            } //else

            return series;
        }

        private double[] getLinearSeries(double min, double max, double start, double step)
        {
            int i;
            int seriesLength = 0;
            seriesLength = (int)((max - start) / step) + 1;

            double[] series = new double[seriesLength];

            for (i = 0; i < seriesLength; i++)
            {
                series[i] = (i * step) + start;
            } //for

            return series;
        }

        private double[] getLogSeries(double min, double max)
        {
            int mantissaMin = (int)(Math.Log10(min));
            int mantissaMax = (int)(Math.Log10(max));
            int firstMinValue = (int)Math.Ceiling(min / (Math.Pow(10, mantissaMin)));
            int lastMaxValue = (int)(max / Math.Pow(10, mantissaMax));
            int range = 10 - firstMinValue + lastMaxValue;
            if (mantissaMax == mantissaMin)
                range = Math.Max(0, lastMaxValue - firstMinValue + 1);
            if (mantissaMax - mantissaMin > 1)
                range += 9 * (mantissaMax - mantissaMin - 1);

            double[] series = new double[range];

            int logIndex = mantissaMin;
            int seriesIndex = firstMinValue;
            int seriesValueMax = 10;
            int plotIndex = 0;
            for (; logIndex <= mantissaMax; logIndex++)
            {
                if (logIndex == mantissaMax)
                {
                    seriesValueMax = lastMaxValue;
                }
                else
                    seriesValueMax = 9;

                for (; seriesIndex <= seriesValueMax; seriesIndex++)
                {
                    series[plotIndex] = (seriesIndex) * Math.Pow(10, logIndex);
                    plotIndex++;
                } //endfor
                seriesIndex = 1;
            } //endfor

            return series;
        }

        private double[] getIsoOneThirdOctaveSeries(double min, double max)
        {
            double[] spec4 = { 25, 31.5, 40, 50, 63, 80, 100, 125, 160, 200, 250, 315,
                    400, 500, 630, 800, 1000, 1250, 1600, 2000, 2500, 3150, 4000, 5000, 6300,
                    8000, 10000, 12500, 16000, 20000 };
            int minIndex = -1;
            int maxIndex = 0;
            int length;

            int index;
            for (index = 0; index < spec4.Length; index++)
            {
                if (spec4[index] >= min && spec4[index] <= max)
                {
                    if (minIndex == -1)
                        minIndex = index;

                    maxIndex = index;
                }
            }

            if (minIndex == -1)
                return new double[0];

            length = maxIndex - minIndex + 1;
            double[] series = new double[length];
            int seriesIndex = 0;
            for (index = minIndex; index <= maxIndex; index++)
            {
                series[seriesIndex] = spec4[index];
                seriesIndex++;
            }

            return series;
        }

        /// <summary>
        /// Returns the plot-x-axis location of the divisions
        /// </summary>
        /// <param name="numDivisions"></param>
        /// <returns></returns>
        public double[] GetPlotDivisions(int numDivisions)
        {
            double[] divisions = new double[numDivisions];
            int interval = (int)XPlotSize / numDivisions;
            int current = 0;
            for (int i = 0; i < divisions.Length; i++)
            {
                current += interval;
                divisions[i] = current;
            }
            return divisions;
        }

        #endregion

        #region PropertyChanged implementation

        /// <summary>
        /// Notifies on properties changing (Databinding)
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies consumers the property has changed
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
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
