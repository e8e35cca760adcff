/*
 * Describes the limiter curve as a three-point polyline whose points depend on a Threshold
 * dependency property, bound two-way to LimiterProperty_VM.Threshold.RealValue. With threshold T,
 * the points are (-100,-100), (T,T) and (0,T): a 1:1 rise up to the threshold, then a flat line.
 * Each threshold change or new binding recomputes the points and places the handle at (T,T). It
 * then raises ParameterChanged for LimiterPlotScatter.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Data;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class LimiterScatter : Scatter
    {
        #region Threshold DP

        /// <summary>
        /// The default is 0; WPF runs OnParamChanged only when the value actually differs from the
        /// previous one.
        /// </summary>
        public static readonly DependencyProperty ThresholdProperty = DependencyProperty.Register("Threshold", typeof(double), typeof(LimiterScatter), new FrameworkPropertyMetadata(0.0, OnParamChanged));
    
        public double Threshold
        {
            get { return (double)GetValue(ThresholdProperty); }
            set { SetValue(ThresholdProperty, value); }
        }
        #endregion  Threshold DP

        private static void OnParamChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            LimiterScatter hfscatter = o as LimiterScatter;
            if (hfscatter != null)
            {
                hfscatter.ComputeScatter();
            }
        }
        private GraphHandle thresholdHandle;
        public GraphHandle ThresholdHandle
        {
            get
            {
                return thresholdHandle;
            }
            set
            {
                thresholdHandle = value;
                OnPropertyChanged("ThresholdHandle");
            }
        }

        public LimiterProperty_VM LimiterPropertyVM
        {
            get;
            private set;
        }

        public LimiterScatter()
        {
            // Three points; entries 0 and 2 are fixed here, and entry 1 and YSeries[2] are filled
            // by ComputeScatter.
            XSeries = new double[3];
            YSeries = new double[3];
            Stroke = new bool[3];

            Stroke[0] = true;
            Stroke[1] = true;

            XSeries[0] = -100;
            YSeries[0] = -100;

            // XSeries[2] is fixed at 0, the right edge of the plot, so the flat segment always
            // reaches the end of the axis.
            XSeries[2] = 0;

            Stroke[2] = true;
            thresholdHandle = new GraphHandle();
            ComputeScatter();
        }

        public void SetBindings(LimiterProperty_VM limiterParams)
        {
            LimiterPropertyVM = limiterParams; 

            Binding binding = new Binding();
            binding.Source = limiterParams;
            binding.Path = new PropertyPath("Threshold.RealValue");
            binding.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, ThresholdProperty, binding);

            // Recomputes explicitly because the change callback does not fire when the bound value
            // equals the current one; for example, a view-model threshold of 0 matches the default
            // and raises no callback.
            ComputeScatter();
        }

        public void ComputeScatter()
        {
            // Example: with a threshold of -20, the points become (-100,-100), (-20,-20) and
            // (0,-20).
            XSeries[1] = Threshold;
            YSeries[1] = Threshold;
            YSeries[2] = Threshold;

            // The handle sits on the knee of the curve, and ParameterChanged below lets
            // LimiterPlotScatter re-map it to screen coordinates.
            ThresholdHandle.X = Threshold;
            ThresholdHandle.Y = Threshold;
            ThresholdHandle.Visible = true;

            OnParameterChanged(new System.EventArgs());
        }
    }
}
