/*
 * Holds the transfer curve of a dynamics block as point series recomputed from three dependency
 * properties. Any change to Threshold, Ratio or Depth calls ComputeScatter, whether the property
 * is set directly or through a binding made by SetBindings. ComputeScatter rebuilds the series
 * through DynamicsCurve.Compute and raises the base class's parameter-changed notice. SetBindings
 * ties the properties to a view model.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// The transfer curve of a compressor, expander, gate or ducker block, bound to the block's
    /// Threshold, Ratio and Depth (SystemLevel_VM.RealValue) of its view model.
    /// </summary>
    public class DynamicsScatter : Scatter
    {
        /// <summary>
        /// The defaults are threshold -20, ratio 1 and depth 0. A property that the kind never
        /// binds keeps its default.
        /// </summary>
        public static readonly DependencyProperty ThresholdProperty = DependencyProperty.Register("Threshold", typeof(double),
            typeof(DynamicsScatter), new FrameworkPropertyMetadata(-20.0, OnParamChanged));

        public double Threshold
        {
            get { return (double)GetValue(ThresholdProperty); }
            set { SetValue(ThresholdProperty, value); }
        }

        public static readonly DependencyProperty RatioProperty = DependencyProperty.Register("Ratio", typeof(double),
            typeof(DynamicsScatter), new FrameworkPropertyMetadata(1.0, OnParamChanged));

        public double Ratio
        {
            get { return (double)GetValue(RatioProperty); }
            set { SetValue(RatioProperty, value); }
        }

        public static readonly DependencyProperty DepthProperty = DependencyProperty.Register("Depth", typeof(double),
            typeof(DynamicsScatter), new FrameworkPropertyMetadata(0.0, OnParamChanged));

        public double Depth
        {
            get { return (double)GetValue(DepthProperty); }
            set { SetValue(DepthProperty, value); }
        }

        private static void OnParamChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((DynamicsScatter)o).ComputeScatter();
        }

        /// <summary>
        /// Kind is set first because ComputeScatter reads it. The defaults give the first curve,
        /// since no property callback has fired yet.
        /// </summary>
        public DynamicsScatter(DynamicsCurveKind kind)
        {
            Kind = kind;
            ComputeScatter();
        }

        public DynamicsCurveKind Kind { get; private set; }

        /// <summary>
        /// Binds the curve parameters to the view model's SystemLevel_VMs (only those the curve kind uses).
        /// </summary>
        public void SetBindings(object viewModel)
        {
            // Clearing removes the previous view model's bindings and returns the properties to
            // their defaults, so a null view model leaves the default curve.
            BindingOperations.ClearAllBindings(this);
            if (viewModel == null)
                return;

            bind(viewModel, ThresholdProperty, "Threshold.RealValue");
            // Compressor and expander use Ratio, and gate and ducker use Depth; Threshold is bound
            // for every kind.
            if (Kind == DynamicsCurveKind.Compressor || Kind == DynamicsCurveKind.Expander)
                bind(viewModel, RatioProperty, "Ratio.RealValue");
            if (Kind == DynamicsCurveKind.Gate || Kind == DynamicsCurveKind.Ducker)
                bind(viewModel, DepthProperty, "Depth.RealValue");
            // Recomputes even when the bound values equal the current ones and so raised no change
            // callback.
            ComputeScatter();
        }

        private void bind(object source, DependencyProperty property, string path)
        {
            Binding binding = new Binding(path);
            binding.Source = source;
            // The graph only reads the view model's values and never writes back.
            binding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(this, property, binding);
        }

        public void ComputeScatter()
        {
            double[] xs;
            double[] ys;
            bool[] stroke;
            // Compute fills three arrays from the kind and the parameters. All three replace the
            // series together before listeners are notified.
            DynamicsCurve.Compute(Kind, Threshold, Ratio, Depth, out xs, out ys, out stroke);
            XSeries = xs;
            YSeries = ys;
            Stroke = stroke;
            OnParameterChanged(EventArgs.Empty);
        }
    }
}
