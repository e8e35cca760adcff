/*
 * Plots an automatic gain control curve as four points of input level against output level, with
 * one handle at the target and one at the right end. Target, Ratio and MaxGain are dependency
 * properties whose changes all call ComputeScatter, whether they are set directly or arrive
 * through the two-way bindings that SetBindings makes to an AgcProperty_VM. ComputeScatter
 * rewrites points 1 to 3, the stroke flags and both handle positions, then raises
 * OnParameterChanged. The constructor fixes point 0 and the x of point 3, so the curve spans x
 * from -100 to 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class AgcScatter : Scatter
    {
        #region Dependency Properties
        // Target dependency property
        public static readonly DependencyProperty TargetProperty = DependencyProperty.Register("Target", typeof(double), typeof(AgcScatter),
            new FrameworkPropertyMetadata(0.0, OnParamChanged));
        public double Target
        {
            get { return (double)GetValue(TargetProperty); }
            set { SetValue(TargetProperty, value); }
        }

        // Ratio dependency property
        public static readonly DependencyProperty RatioProperty = DependencyProperty.Register("Ratio", typeof(double), typeof(AgcScatter),
            new FrameworkPropertyMetadata(1.0, OnParamChanged));
        public double Ratio
        {
            get { return (double)GetValue(RatioProperty); }
            set { SetValue(RatioProperty, value); }
        }

        // MaxGain dependency property
        public static readonly DependencyProperty MaxGainProperty = DependencyProperty.Register("MaxGain", typeof(double), typeof(AgcScatter),
            new FrameworkPropertyMetadata(0.0, OnParamChanged));
        public double MaxGain
        {
            get { return (double)GetValue(MaxGainProperty); }
            set { SetValue(MaxGainProperty, value); }
        }

        /// <summary>
        /// This shared change callback serves all three parameters, and WPF calls it only when a
        /// value actually differs.
        /// </summary>
        private static void OnParamChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AgcScatter obj = o as AgcScatter;
            if(obj != null )
                obj.ComputeScatter();
        }

        #endregion

        GraphHandle targetHandle;
        public GraphHandle TargetHandle
        {
            get
            {
                return targetHandle;
            }
            set
            {
                targetHandle = value;
                OnPropertyChanged("TargetHandle");
            }
        }

        GraphHandle ratioHandle;
        public GraphHandle RatioHandle
        {
            get
            {
                return ratioHandle;
            }
            set
            {
                ratioHandle = value;
                OnPropertyChanged("RatioHandle");
            }
        }

        #region Properties
        public AgcProperty_VM AgcPropertyVM
        {
            get;
            private set;
        }
        #endregion

        #region Constructors
        public AgcScatter()
            : base()
        {
            // Point 0 stays at (-100,-100), points 1 and 2 form the knee, and point 3 is the right
            // end at x = 0, whose y depends on Target and Ratio.
            XSeries = new double[4];
            YSeries = new double[4];
            Stroke = new bool[4]
            {
                true,
                true,
                true,
                true
            };
            XSeries[0] = -100.0;
            YSeries[0] = -100.0;
            XSeries[3] = 0.0;
            // Both handles must exist before ComputeScatter runs, because it writes through them.
            // That call also fills the series for the default values, which raise no change
            // callback.
            targetHandle = new GraphHandle();
            ratioHandle = new GraphHandle();
            ComputeScatter();
        }
        #endregion

        #region Public Functions
        public void SetBindings(AgcProperty_VM agcParams)
        {
            AgcPropertyVM = agcParams;
            Binding b = new Binding();
            b.Source = agcParams;
            // Each parameter binds two-way to the RealValue of its view-model member, so values
            // set on this control flow back to the view model.
            b.Path = new PropertyPath("Target.RealValue");
            b.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, AgcScatter.TargetProperty, b);
            b = new Binding();
            b.Source = agcParams;
            b.Path = new PropertyPath("Ratio.RealValue");
            b.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, AgcScatter.RatioProperty, b);
            b = new Binding();
            b.Source = agcParams;
            b.Path = new PropertyPath("MaxGain.RealValue");
            b.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, AgcScatter.MaxGainProperty, b);
            // This refreshes the curve even when the bound values equal the current ones, since no
            // change callback fires then.
            ComputeScatter();
        }

        /// <summary>
        /// Update scatter points and handles from parameter settings
        /// </summary>
        public void ComputeScatter()
        {
            // Left side (the knee where MaxGain is reached: at a ratio of 1, which adds no gain, it stays finite)
            XSeries[1] = Target - MaxGain / Math.Max(1.0- 1/Ratio, 1e-6);
            // Below the knee the curve has unity gain (y = x). For example, Target -20, Ratio 2
            // and MaxGain 10 give a divisor of 0.5 and a knee at x = -40.
            YSeries[1] = XSeries[1];
            // A knee left of the plotted range is clamped to x = -100 and strokes 1 and 2 are
            // cleared. Ratio 1 always lands here, because its 1e-6 divisor pushes the knee far
            // left.
            if (XSeries[1] < -100.0)
            {
                XSeries[2] = -100.0;
                // This is the compressed line Target + (x - Target)/Ratio evaluated at x = -100.
                YSeries[2] = Target * (1.0 - 1 / Ratio) - (100.0) / Ratio;
                Stroke[1] = false;
                Stroke[2] = false;
            }
            else
            {
                XSeries[2] = XSeries[1];
                // Point 2 lies MaxGain above point 1, at (-40,-30) in the example. From there the
                // line to point 3 has slope 1/Ratio = 0.5 and crosses (Target,Target).
                YSeries[2] = XSeries[1] + MaxGain;
                Stroke[1] = true;
                Stroke[2] = true;
            }

            // Right side
            YSeries[3] = Target * (1 - 1/ Ratio);

            // Target
            TargetHandle.X = Target;
            // The target handle sits where the compressed line meets the unity line.
            TargetHandle.Y = Target;
            TargetHandle.Visible = true;

            // Ratio
            RatioHandle.X = XSeries[3];
            // The ratio handle follows point 3, the output at input 0: -20 × 0.5 = -10 in the
            // example.
            RatioHandle.Y = YSeries[3];
            RatioHandle.Visible = true;

            // Inform listeners that the parameters have changed
            OnParameterChanged(new EventArgs());
        }
        #endregion
    }
}
