/*
 * Binds an all-pass view model's frequency, order, bandwidth and bypass values to dependency
 * properties, turns them into a single biquad section and places handles on the phase plot. The
 * bindings are TwoWay, so writing these properties also writes back into the view model. A change
 * to any of the four properties runs one shared callback. That callback picks the biquad type and
 * calls ComputeFilter, which fills the one-element filterBiQuads array inherited from Filter,
 * moves the handles using the resulting phase curve and raises ParameterChanged. Handles carry
 * frequency on X and phase in degrees on Y, and only second order shows the two bandwidth handles.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Shapes;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel.Enums;


namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class AllPassFilter : Filter
    { 
        #region Constructor
        public AllPassFilter(AllPassFilterProperty_VM allPassFilterParams)
        {
            // The biquad array and all three handles are created before any binding is set,
            // because SetBinding can fire the change callback at once, and ComputeFilter then
            // writes to filterBiQuads[0] and to every handle.
            this.filterBiQuads = new BiQuadParam[1];
            this.frequencyHandle = new GraphHandle();
            this.bwLeftHandle = new GraphHandle();
            this.bwRightHandle = new GraphHandle();

            // Each path reads a nested member of the view model's parameter; TwoWay mode means
            // SetValue on this object is pushed back into that member.
            var frequencyBind = new Binding();
            frequencyBind.Source = allPassFilterParams;
            frequencyBind.Path = new PropertyPath("Frequency.RealValue");
            frequencyBind.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, AllPassFilter.FrequencyProperty, frequencyBind);

            var orderBind = new Binding();
            orderBind.Source = allPassFilterParams;
            orderBind.Path = new PropertyPath("Order.Value");
            orderBind.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, AllPassFilter.OrderProperty, orderBind);

            var bwBind = new Binding();
            bwBind.Source = allPassFilterParams;
            bwBind.Path = new PropertyPath("Bandwidth.RealValue");
            bwBind.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, AllPassFilter.BandwidthProperty, bwBind);

            var bypassBind = new Binding();
            bypassBind.Source = allPassFilterParams;
            bypassBind.Path = new PropertyPath("Bypass.Value");
            bypassBind.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, AllPassFilter.BypassProperty, bypassBind);

            // A dependency property callback fires only when the effective value changes, so if
            // every bound value equals its registered default no callback has run yet; this call
            // computes the filter in that case too.
            this.ComputeFilter();
        }

        #endregion Constructor


        #region Dependency Properties
        /// <summary>
        /// Defaults are 1000, bandwidth 1.0, first order and no bypass; all four properties share
        /// one callback, so the filter is rebuilt whichever of them changes.
        /// </summary>
        public static readonly DependencyProperty FrequencyProperty = DependencyProperty.Register("Frequency", typeof(double), typeof(AllPassFilter), new FrameworkPropertyMetadata(1000.0, AllPassFilter.OnAllPassParamaterChanged));
        public static readonly DependencyProperty BandwidthProperty = DependencyProperty.Register("Bandwidth", typeof(double), typeof(AllPassFilter), new FrameworkPropertyMetadata(1.0, AllPassFilter.OnAllPassParamaterChanged));
        public static readonly DependencyProperty OrderProperty = DependencyProperty.Register("Order", typeof(ALLPASS_ORDER), typeof(AllPassFilter), new FrameworkPropertyMetadata(ALLPASS_ORDER._1st, AllPassFilter.OnAllPassParamaterChanged));
        public static readonly DependencyProperty BypassProperty = DependencyProperty.Register("Bypass", typeof(bool), typeof(AllPassFilter), new FrameworkPropertyMetadata(false, AllPassFilter.OnAllPassParamaterChanged));

        /// <summary>
        /// Property callback to compute the filter when any of the allpass parameters are changed
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private static void OnAllPassParamaterChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so the instance comes from the DependencyObject argument;
            // any other object type is ignored.
            var allPassFilter = o as AllPassFilter;
            if (allPassFilter != null)
            {
                // determine which alignment to use
                if (allPassFilter.Bypass)
                {
                    // Bypass takes priority over Order: a bypassed filter uses the wire type
                    // whatever its order.
                    allPassFilter.InternalAlignment = BiQuad.BiQuadType.CBIQ_WIRE;
                }
                else
                {
                    // Any order other than _1st selects the second-order all-pass type.
                    if (allPassFilter.Order == ALLPASS_ORDER._1st)
                    {
                        allPassFilter.InternalAlignment = BiQuad.BiQuadType.CBIQ_ALL_PASS_FILTER1;
                    }
                    else
                    {
                        allPassFilter.InternalAlignment = BiQuad.BiQuadType.CBIQ_ALL_PASS_FILTER2;
                    }
                }   

                // The alignment is assigned before ComputeFilter because calcBiQuadCoefficients
                // passes it to BiQuad.SetFilter.
                allPassFilter.ComputeFilter();
            }
        }
        #endregion Dependency Properties

        #region Properties
         /// <summary>
         /// Assigned only in OnAllPassParamaterChanged and read by calcBiQuadCoefficients.
         /// </summary>
         public BiQuad.BiQuadType InternalAlignment{ get; private set; }

         public double Frequency
         {
             get
             { 
                 return (double)this.GetValue(FrequencyProperty);
             }
             set
             {
                 this.SetValue(FrequencyProperty, value);
             }
         }

         public double Bandwidth
         {
             get
             {
                 return (double)this.GetValue(BandwidthProperty);
             }
             set
             {
                 this.SetValue(BandwidthProperty, value);
             }
         }

         public ALLPASS_ORDER Order
         {
             get
             {
                 return (ALLPASS_ORDER)this.GetValue(OrderProperty);
             }
             set
             {
                 this.SetValue(OrderProperty, value);
             }
         }

         public bool Bypass
         {
             get
             {
                 return (bool)this.GetValue(BypassProperty);
             }
             set
             {
                 this.SetValue(BypassProperty, value);
             }
         }

         /// <summary>
         /// calcHandles writes X, Y and Visible on whatever instances these fields hold; only
         /// replacing an instance through a setter raises PropertyChanged.
         /// </summary>
         private GraphHandle frequencyHandle;
         public GraphHandle FrequencyHandle
         {
             get
             {
                 return this.frequencyHandle;
             }
             set
             {
                 this.frequencyHandle = value;
                 this.OnPropertyChanged("FrequencyHandle");
             }
         }

         private GraphHandle bwLeftHandle;
         public GraphHandle BwLeftHandle
         {
             get
             {
                 return this.bwLeftHandle;
             }
             set
             {
                 this.bwLeftHandle = value;
                 this.OnPropertyChanged("BwLeftHandle");
             }
         }

         private GraphHandle bwRightHandle;
         public GraphHandle BwRightHandle
         {
             get
             {
                 return this.bwRightHandle;
             }
             set
             {
                 this.bwRightHandle = value;
                 this.OnPropertyChanged("BwRightHandle");
             }
         }

        #endregion Properties

        #region Private Methods
        /// <summary>
        /// Compute the filter coefficients and calculate new handle positions
        /// </summary>
        private void ComputeFilter()
        {
            // Coefficients come first because calcHandles reads phase through CalcFilterPhase_deg,
            // which evaluates filterBiQuads; ParameterChanged listeners therefore see both the
            // coefficients and the handles updated.
            this.calcBiQuadCoefficients();
            this.calcHandles();

            this.OnParameterChanged(new EventArgs());
        }

        /// <summary>
        /// Determines the position of the control handles for this filter
        /// </summary>
        private void calcHandles()
        {
            if (this.Order == ALLPASS_ORDER._1st)
            {
                // 1st Order: Single Handle
                this.FrequencyHandle.X = this.Frequency;
                // First order: the single handle sits on the curve, at the filter's own phase at
                // Frequency.
                this.FrequencyHandle.Y = this.CalcFilterPhase_deg(this.Frequency);
                this.FrequencyHandle.Visible = true;
            }
            else 
            {
                // 2nd Order: frequency handle at zero phase
                this.FrequencyHandle.X = this.Frequency;
                // For second order the frequency handle is pinned to 0 on the phase axis rather
                // than evaluated from the response.
                this.FrequencyHandle.Y = 0;
                this.FrequencyHandle.Visible = true;
            }

            // Set bandwidth handles....2nd Order only
            if (this.Order == ALLPASS_ORDER._1st)
            {
                // First order has no bandwidth, so both bandwidth handles are hidden and their
                // positions are left as they were.
                this.BwLeftHandle.Visible = false;
                this.BwRightHandle.Visible = false;
            }
            else
            {
                // Left BW handle
                double bwFreqLeft = this.Frequency * (1 / Math.Pow(2.0, this.Bandwidth / 2.0));
                // The bandwidth handles sit half the bandwidth in octaves below and above
                // Frequency, each at the filter's phase there: with Frequency 1000 and Bandwidth
                // 1, the left handle is at 1000 / 2^0.5 ≈ 707.1 and the right at 1000 * 2^0.5 ≈
                // 1414.2, one octave apart.
                this.BwLeftHandle.X = bwFreqLeft;
                this.BwLeftHandle.Y = this.CalcFilterPhase_deg(bwFreqLeft);
                this.BwLeftHandle.Visible = true;

                // Right BW handle
                double bwFreqRight = this.Frequency * Math.Pow(2.0, this.Bandwidth / 2.0);
                this.BwRightHandle.X = bwFreqRight;
                this.BwRightHandle.Y = this.CalcFilterPhase_deg(bwFreqRight);
                this.BwRightHandle.Visible = true;
            }
        }
        /// <summary>
        /// Calculate the coefficients necessary to compute the filter using BiQuad coeffs
        /// </summary>
        private void calcBiQuadCoefficients()
         {
             double beta;

             // This is the usual Q for a bandwidth of N octaves, sqrt(2^N) / (2^N - 1): N = 1
             // gives 1.414 / 1 ≈ 1.414 and N = 2 gives 2 / 3 ≈ 0.667, while N = 0 makes the
             // denominator zero.
             beta = (Math.Sqrt(Math.Pow(2.0, this.Bandwidth)) / (Math.Pow(2.0, this.Bandwidth) - 1.0));
             // The section is passed by ref so SetFilter can write into the single array element
             // in place; the gain argument is 0.0.
             BiQuad.SetFilter(this.InternalAlignment, this.Frequency, 0.0, beta, ref this.filterBiQuads[0]);
         }

         #endregion Private Methods
    }
}
