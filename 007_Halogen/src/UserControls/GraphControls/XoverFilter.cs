/*
 * Turns one crossover band's settings into eight second-order coefficient sets, plus the two
 * handle points drawn on its magnitude curve. Four dependency properties hold the high pass and
 * low pass frequencies and types and are bound two-way to the band view model. Any change to one
 * of them reruns ComputeFilter, which rebuilds every coefficient set, recomputes both handles,
 * then calls OnParameterChanged. Slots 0 to 3 of filterBiQuads carry the low pass side and slots 4
 * to 7 the high pass side; each type picks section kinds, frequency scales and g values from fixed
 * tables.
 */
namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    using System;
    using System.Windows;
    using System.Windows.Shapes;
    using System.Windows.Ink;
    using System.Windows.Data;
    using System.Windows.Controls;
    using Elsalix.Rooster.ViewModel;
    using Elsalix.Rooster.ViewModel.Windows.Property;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
    using Elsalix.Rooster.ViewModel.Enums;

    public class XoverFilter : Filter
    {
        #region Properties
        /// <summary>
        /// High pass corner in Hz, bound to the band's LowCutFrequency.RealValue; it is 100 until
        /// the binding supplies a value.
        /// </summary>
        public double HpFrequency
        {
            get
            {
                return (double)GetValue(HpFrequencyProperty);
            }
            set
            {
                SetValue(HpFrequencyProperty, value);
            }
        }

        /// <summary>
        /// Low pass corner in Hz, bound to the band's HighCutFrequency.RealValue; it is 1000 until
        /// the binding supplies a value.
        /// </summary>
        public double LpFrequency
        {
            get
            {
                return (double)GetValue(LpFrequencyProperty);
            }
            set
            {
                SetValue(LpFrequencyProperty, value);
            }
        }

        /// <summary>
        /// Selects the high pass row in TwoWayXoverCalcR8th and is bound to LowCutFilterType.Value.
        /// Its default, unprocessed, turns the whole high pass side into wire sections.
        /// </summary>
        public FILTER_TYPE_ORDER HpAlignment
        {
            get
            {
                return (FILTER_TYPE_ORDER)GetValue(HpAlignmentProperty);
            }
            set
            {
                SetValue(HpAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Selects the low pass row and is bound to HighCutFilterType.Value, with the same
        /// unprocessed default.
        /// </summary>
        public FILTER_TYPE_ORDER LpAlignment
        {
            get
            {
                return (FILTER_TYPE_ORDER)GetValue(LpAlignmentProperty);
            }
            set
            {
                SetValue(LpAlignmentProperty, value);
            }
        }

        /// <summary>
        /// Point at HpFrequency Hz with the filter's dB magnitude there, filled in by calcHandles.
        /// XoverBodePlot reads it to place its own handle in plot coordinates.
        /// </summary>
        public GraphHandle HpFrequencyHandle
        {
            get
            {
                return hpFrequencyHandle;
            }
            set
            {
                hpFrequencyHandle = value;
                OnPropertyChanged("HpFrequencyHandle");
            }
        }

        public GraphHandle LpFrequencyHandle
        {
            get
            {
                return lpFrequencyHandle;
            }
            set
            {
                lpFrequencyHandle = value;
                OnPropertyChanged("LpFrequencyHandle");
            }
        }

        #endregion Properties

        #region Constructors
        public XoverFilter(XOverBandProperty_VM xoverFilterParams)
        {
            initializeFilter(xoverFilterParams);
        }

        #endregion Constructors
        
        #region PrivateMethods

        /// <summary>
        /// Shared change callback for all four dependency properties. Every change, including one a
        /// binding pushes in, recomputes the whole filter rather than only the side that changed.
        /// </summary>
        private static void OnXoverParamaterChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            XoverFilter xoverFilter = o as XoverFilter;

            if (xoverFilter != null)
            {
                xoverFilter.ComputeFilter();
            }
        }
        
        private void initializeFilter(XOverBandProperty_VM xoverFilterParams)
        {
            // The array and both handles are created before any binding is attached, because
            // SetBinding can push a source value at once and fire OnXoverParamaterChanged, which
            // needs them.
            this.filterBiQuads = new BiQuadParam[8];
            this.hpFrequencyHandle = new GraphHandle();
            this.lpFrequencyHandle = new GraphHandle();
            Binding currentBinding = new Binding();

            // The bindings cross over by name: HpFrequency follows LowCutFrequency and LpFrequency
            // follows HighCutFrequency, and the types are paired the same way. TwoWay mode lets a
            // value set on this filter flow back to the view model.
            currentBinding.Source = xoverFilterParams;
            currentBinding.Path = new PropertyPath("LowCutFrequency.RealValue");
            currentBinding.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, XoverFilter.HpFrequencyProperty, currentBinding);

            currentBinding = new Binding();
            currentBinding.Source = xoverFilterParams;
            currentBinding.Path = new PropertyPath("HighCutFrequency.RealValue");
            currentBinding.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, XoverFilter.LpFrequencyProperty, currentBinding);

            currentBinding = new Binding();
            currentBinding.Source = xoverFilterParams;
            currentBinding.Path = new PropertyPath("LowCutFilterType.Value");
            currentBinding.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, XoverFilter.HpAlignmentProperty, currentBinding);

            currentBinding = new Binding();
            currentBinding.Source = xoverFilterParams;
            currentBinding.Path = new PropertyPath("HighCutFilterType.Value");
            currentBinding.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, XoverFilter.LpAlignmentProperty, currentBinding);


            // Called explicitly so coefficients and handles exist even when every bound value
            // equals its default and no change callback fired.
            this.ComputeFilter();
        }

        /// <summary>
        /// All four properties are registered with OnXoverParamaterChanged. Their defaults are 100
        /// Hz, 1000 Hz, and unprocessed for both types.
        /// </summary>
        public static readonly DependencyProperty HpFrequencyProperty =
            DependencyProperty.Register("HpFrequency", typeof(double), typeof(XoverFilter),
            new FrameworkPropertyMetadata((double)100, new PropertyChangedCallback(OnXoverParamaterChanged)));

        public static readonly DependencyProperty LpFrequencyProperty =
            DependencyProperty.Register("LpFrequency", typeof(double), typeof(XoverFilter),
            new FrameworkPropertyMetadata((double)1000, new PropertyChangedCallback(OnXoverParamaterChanged)));

        public static readonly DependencyProperty HpAlignmentProperty =
            DependencyProperty.Register("HpAlignment", typeof(FILTER_TYPE_ORDER), typeof(XoverFilter),
            new FrameworkPropertyMetadata(FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_UNPROCESSED, new PropertyChangedCallback(OnXoverParamaterChanged)));

        public static readonly DependencyProperty LpAlignmentProperty =
            DependencyProperty.Register("LpAlignment", typeof(FILTER_TYPE_ORDER), typeof(XoverFilter),
            new FrameworkPropertyMetadata(FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_UNPROCESSED, new PropertyChangedCallback(OnXoverParamaterChanged)));

        /// <summary>
        /// calcHandles runs after the coefficients are rebuilt, so any use CalcFilterMagnitude_dB
        /// makes of filterBiQuads sees the new design. OnParameterChanged comes last, after both.
        /// </summary>
        public void ComputeFilter()
        {
            calcBiQuadCoefficients();
            calcHandles();

            OnParameterChanged(new EventArgs());
        }

        /// <summary>
        /// Handles are marked visible even when a side is unprocessed. Each Y is the dB magnitude
        /// at that handle's frequency, so the handle sits on the curve.
        /// </summary>
        private void calcHandles()
        {
            this.HpFrequencyHandle.X = this.HpFrequency;
            this.HpFrequencyHandle.Y = this.CalcFilterMagnitude_dB(this.HpFrequency);
            this.HpFrequencyHandle.Visible = true;
            this.LpFrequencyHandle.X = this.LpFrequency;
            this.LpFrequencyHandle.Y = this.CalcFilterMagnitude_dB(this.LpFrequency);
            this.LpFrequencyHandle.Visible = true;
        }

        private void calcBiQuadCoefficients()
        {
            // The low pass frequency and type go into the Low parameters, and the high pass ones
            // into the High parameters.
            TwoWayXoverCalcR8th(this.LpFrequency, this.LpAlignment, this.HpFrequency, this.HpAlignment, ref this.filterBiQuads);

        }
        /// <summary>
        /// Each side designs two sections from its table row of section kind, frequency scale and
        /// g. Only BU36 designs a third real section, in slot 2 or 6, and its fourth slot is always
        /// a wire. Slots a side does not design keep the coefficients set by the reset loop.
        /// </summary>
        private void TwoWayXoverCalcR8th(double LowFreq, FILTER_TYPE_ORDER LowType, double HighFreq, FILTER_TYPE_ORDER HighType, ref BiQuadParam[] biQuads)
        {
            double lowInQ, lowOutQ;
            double lowInFreqScale, lowOutFreqScale;
            double highInQ, highOutQ;
            double highInFreqScale, highOutFreqScale;

            FilterType lowFirst, lowSecond;
            FilterType highFirst, highSecond;

            // Resets every slot to a0 = 1 with all other coefficients 0, the same result
            // rdesign_IIR_filter gives for a wire. This keeps slots that are not designed below
            // from holding an earlier design.
            for (uint i = 0; i < biQuads.Length; i++)
            {
                biQuads[i].a0 = 1.0;
                biQuads[i].a1 = 0.0;
                biQuads[i].a2 = 0.0;
                biQuads[i].b1 = 0.0;
                biQuads[i].b2 = 0.0;
            }

            // Any type not listed, unprocessed included, lands in the first block and makes both
            // sections wires. A frequency scale of 0 only appears with a wire section, whose
            // design ignores frequency and g.
            switch (LowType)
            {
                default:
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_UNPROCESSED:
                    lowInFreqScale = 0.0;
                    lowInQ = 0.0;
                    lowOutFreqScale = 0.0;
                    lowOutQ = 0.0;
                    lowFirst = FilterType.WIRE_FILTER;
                    lowSecond = FilterType.WIRE_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_6DB_PER_OCTAVE:
                    lowInFreqScale = 1.0;
                    lowInQ = 0.0;
                    lowOutFreqScale = 1.0;
                    lowOutQ = 0.0;
                    lowFirst = FilterType.LP1_FILTER;
                    lowSecond = FilterType.LP1_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_12DB_PER_OCTAVE:
                    lowInFreqScale = 1.0;
                    lowInQ = 1.41421356237309;
                    lowOutFreqScale = 1.0;
                    lowOutQ = 1.41421356237309;
                    lowFirst = FilterType.LP2_FILTER;
                    lowSecond = FilterType.LP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BU18:
                    lowInFreqScale = 1.0;
                    lowInQ = 0.0;
                    lowOutFreqScale = 1.0;
                    lowOutQ = 1.0;
                    lowFirst = FilterType.LP1_FILTER;
                    lowSecond = FilterType.LP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BR12:
                    lowInFreqScale = 1.0;
                    lowInQ = 1.41421356237309;
                    lowOutFreqScale = 0.0;
                    lowOutQ = 0.0;
                    lowFirst = FilterType.LP2_FILTER;
                    lowSecond = FilterType.WIRE_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BU36:
                    lowInFreqScale = 1.0;
                    lowInQ = 1.93185165257814;
                    lowOutFreqScale = 1.0;
                    lowOutQ = 1.41421356237310;
                    lowFirst = FilterType.LP2_FILTER;
                    lowSecond = FilterType.LP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BU24:
                    lowInFreqScale = 1.0;
                    lowInQ = 1.84775906502257;
                    lowOutFreqScale = 1.0;
                    lowOutQ = 0.76536686473018;
                    lowFirst = FilterType.LP2_FILTER;
                    lowSecond = FilterType.LP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BL12:
                    lowInFreqScale = 1.0;
                    lowInQ = 1.73205080756888;
                    lowOutFreqScale = 0.0;
                    lowOutQ = 0.0;
                    lowFirst = FilterType.LP2_FILTER;
                    lowSecond = FilterType.WIRE_FILTER;
                    break;
                // Here the sections sit off the set frequency: for LowFreq 1000 Hz, slot 0 is
                // designed at about 935.86 Hz and slot 1 at about 1024.26 Hz.
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BL18:
                    lowInFreqScale = 0.935859020450875;
                    lowInQ = 0.0;
                    lowOutFreqScale = 1.02426048347605;
                    lowOutQ = 1.44707967141709;
                    lowFirst = FilterType.LP1_FILTER;
                    lowSecond = FilterType.LP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BL30:
                    lowInFreqScale = 0.933003581434103;
                    lowInQ = 1.91595159209433;
                    lowOutFreqScale = 1.04597633281072;
                    lowOutQ = 1.2414044836171;
                    lowFirst = FilterType.LP2_FILTER;
                    lowSecond = FilterType.LP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BU6:
                    lowInFreqScale = 1.0;
                    lowInQ = 0.0;
                    lowOutFreqScale = 0.0;
                    lowOutQ = 0.0;
                    lowFirst = FilterType.LP1_FILTER;
                    lowSecond = FilterType.WIRE_FILTER;
                    break;
            }

            // Slot 0 takes the first table entry and slot 1 the second. For 12DB_PER_OCTAVE and
            // LowFreq 1000, both are second-order low pass sections at 1000 Hz with g
            // 1.41421356237309.
            biQuads[0].filter_type = lowFirst;
            biQuads[0].freq_Hz = LowFreq * lowInFreqScale;
            biQuads[0].inverse_Q = lowInQ;
            this.rdesign_IIR_filter(ref biQuads[0]);

            biQuads[1].filter_type = lowSecond;
            biQuads[1].freq_Hz = LowFreq * lowOutFreqScale;
            biQuads[1].inverse_Q = lowOutQ;
            this.rdesign_IIR_filter(ref biQuads[1]);

            // BU36 adds a third section that repeats the first section kind at the same scaled
            // frequency, with its own g of 0.51763809020504. Slot 3 is a wire, so its frequency
            // and g have no effect.
            if (LowType == FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BU36)
            {
                biQuads[2].filter_type = lowFirst;
                biQuads[2].freq_Hz = LowFreq * lowInFreqScale;
                biQuads[2].inverse_Q = 0.51763809020504;
                this.rdesign_IIR_filter(ref biQuads[2]);

                biQuads[3].filter_type = FilterType.WIRE_FILTER;
                biQuads[3].freq_Hz = LowFreq * lowOutFreqScale;
                biQuads[3].inverse_Q = lowOutQ;
                this.rdesign_IIR_filter(ref biQuads[3]);
            }

            // Mirrors the low pass table with HP section kinds, but the BL18 and BL30 rows use
            // their own frequency scales and g values, not the low pass ones.
            switch (HighType)
            {
                default:
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_UNPROCESSED:
                    highInFreqScale = 0.0;
                    highInQ = 0.0;
                    highOutFreqScale = 0.0;
                    highOutQ = 0.0;
                    highFirst = FilterType.WIRE_FILTER;
                    highSecond = FilterType.WIRE_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_6DB_PER_OCTAVE:
                    highInFreqScale = 1.0;
                    highInQ = 0.0;
                    highOutFreqScale = 1.0;
                    highOutQ = 0.0;
                    highFirst = FilterType.HP1_FILTER;
                    highSecond = FilterType.HP1_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_12DB_PER_OCTAVE:
                    highInFreqScale = 1.0;
                    highInQ = 1.41421356237309;
                    highOutFreqScale = 1.0;
                    highOutQ = 1.41421356237309;
                    highFirst = FilterType.HP2_FILTER;
                    highSecond = FilterType.HP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BU18:
                    highInFreqScale = 1.0;
                    highInQ = 0.0;
                    highOutFreqScale = 1.0;
                    highOutQ = 1.0;
                    highFirst = FilterType.HP1_FILTER;
                    highSecond = FilterType.HP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BR12:
                    highInFreqScale = 1.0;
                    highInQ = 1.41421356237309;
                    highOutFreqScale = 0.0;
                    highOutQ = 0.0;
                    highFirst = FilterType.HP2_FILTER;
                    highSecond = FilterType.WIRE_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BU36:
                    highInFreqScale = 1.0;
                    highInQ = 1.93185165257814;
                    highOutFreqScale = 1.0;
                    highOutQ = 1.41421356237310;
                    highFirst = FilterType.HP2_FILTER;
                    highSecond = FilterType.HP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BU24:
                    highInFreqScale = 1.0;
                    highInQ = 1.84775906502257;
                    highOutFreqScale = 1.0;
                    highOutQ = 0.76536686473018;
                    highFirst = FilterType.HP2_FILTER;
                    highSecond = FilterType.HP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BL12:
                    highInFreqScale = 1.0;
                    highInQ = 1.73205080756888;
                    highOutFreqScale = 0.0;
                    highOutQ = 0.0;
                    highFirst = FilterType.HP2_FILTER;
                    highSecond = FilterType.WIRE_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BL18:
                    highInFreqScale = 1.06853756331365;
                    highInQ = 0.0;
                    highOutFreqScale = 0.976314017392313;
                    highOutQ = 1.44708034903367;
                    highFirst = FilterType.HP1_FILTER;
                    highSecond = FilterType.HP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BL30:
                    highInFreqScale = 1.07181230028752;
                    highInQ = 1.91594814858457;
                    highOutFreqScale = 0.956039425797195;
                    highOutQ = 1.24140700063219;
                    highFirst = FilterType.HP2_FILTER;
                    highSecond = FilterType.HP2_FILTER;
                    break;
                case FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BU6:
                    highInFreqScale = 1.0;
                    highInQ = 0.0;
                    highOutFreqScale = 0.0;
                    highOutQ = 0.0;
                    highFirst = FilterType.HP1_FILTER;
                    highSecond = FilterType.WIRE_FILTER;
                    break;
            }

            // Slots 4 and 5 take the high pass side exactly as slots 0 and 1 take the low pass
            // side.
            biQuads[4].filter_type = highFirst;
            biQuads[4].freq_Hz = HighFreq * highInFreqScale;
            biQuads[4].inverse_Q = highInQ;
            this.rdesign_IIR_filter(ref biQuads[4]);

            biQuads[5].filter_type = highSecond;
            biQuads[5].freq_Hz = HighFreq * highOutFreqScale;
            biQuads[5].inverse_Q = highOutQ;
            this.rdesign_IIR_filter(ref biQuads[5]);

            if (HighType == FILTER_TYPE_ORDER.FILTER_TYPE_ORDER_BU36)
            {
                biQuads[6].filter_type = highFirst;
                biQuads[6].freq_Hz = HighFreq * highInFreqScale;
                biQuads[6].inverse_Q = 0.51763809020504;
                this.rdesign_IIR_filter(ref biQuads[6]);

                biQuads[7].filter_type = FilterType.WIRE_FILTER;
                biQuads[7].freq_Hz = HighFreq * highOutFreqScale;
                biQuads[7].inverse_Q = highOutQ;
                this.rdesign_IIR_filter(ref biQuads[7]);
            }
        }

        /// <summary>
        /// Computes coefficients for one section from its filter_type, freq_Hz and inverse_Q, and
        /// writes them back into the same struct through ref. Y is freq_Hz times wFactor; w0 holds
        /// sin(Y) and cos_w0 holds cos(Y). The first-order kinds ignore g, while the second-order
        /// kinds scale by 1 / (2 + g * w0).
        /// </summary>
        private void rdesign_IIR_filter(ref BiQuadParam design)
        {
            double aCoeff, g, Y, w0, cos_w0, ra0, ra1, ra2, rb1, rb2;
            double wFactor = 0.0001308996938995746;

            g = design.inverse_Q;
            // For freq_Hz 1000, Y is about 0.1309, w0 about 0.1305 and cos_w0 about 0.9914.
            Y = wFactor * design.freq_Hz;
            w0 = System.Math.Sin(Y);
            cos_w0 = System.Math.Cos(Y);

            switch (design.filter_type)
            {
                case FilterType.LP1_FILTER:
                    aCoeff = 1.0 / (1.0 + w0 + cos_w0);
                    ra0 = w0 * aCoeff;
                    ra1 = w0 * aCoeff;
                    ra2 = 0.0;
                    rb1 = (1.0 - w0 + cos_w0) * aCoeff;
                    rb2 = 0.0;
                    break;
                // Continuing the example with g 1.41421356237309, aCoeff is about 0.4578 and ra0
                // and ra2 are about 0.0039. ra1 is about 0.0078, rb1 about 1.8153 and rb2 about
                // -0.8310, so the stored b1 and b2 are about -1.8153 and 0.8310.
                case FilterType.LP2_FILTER:
                    aCoeff = 1.0 / (2.0 + g * w0);
                    ra0 = (1.0 - cos_w0) * aCoeff;
                    ra1 = (2.0 - 2.0 * cos_w0) * aCoeff;
                    ra2 = (1.0 - cos_w0) * aCoeff;
                    rb1 = (4.0 * cos_w0) * aCoeff;
                    rb2 = ((-2.0 + g * w0)) * aCoeff;
                    break;
                case FilterType.HP1_FILTER:
                    aCoeff = 1.0 / (1.0 + w0 + cos_w0);
                    ra0 = (1.0 + cos_w0) * aCoeff;
                    ra1 = (-1.0 - cos_w0) * aCoeff;
                    ra2 = 0.0;
                    rb1 = (1.0 - w0 + cos_w0) * aCoeff;
                    rb2 = 0.0;
                    break;
                // Same denominator as LP2, but the numerator uses 1 + cos_w0 with a negative
                // middle term. So ra0 + ra1 + ra2 is 0 here, as it is for HP1, while for LP2 it is
                // 4(1 - cos_w0) times aCoeff.
                case FilterType.HP2_FILTER:
                    aCoeff = 1.0 / (2.0 + g * w0);
                    ra0 = ra2 = (1.0 + cos_w0) * aCoeff;
                    ra1 = (-2.0 - 2.0 * cos_w0) * aCoeff;
                    rb1 = (4.0 * cos_w0) * aCoeff;
                    rb2 = ((-2.0 + g * w0)) * aCoeff;
                    break;
                case FilterType.ALL_PASS_FILTER1:
                    aCoeff = 1.0 / (w0 + cos_w0 + 1.0);
                    ra0 = (w0 - cos_w0 - 1.0) * aCoeff;
                    ra1 = 1.0;
                    ra2 = 0.0;
                    rb1 = -ra0;
                    rb2 = 0.0;
                    break;
                case FilterType.ALL_PASS_FILTER2:
                    aCoeff = 1.0 / (2.0 + g * w0);
                    ra0 = (2.0 - g * w0) * aCoeff;
                    ra1 = -4.0 * cos_w0 * aCoeff;
                    ra2 = 1.0;
                    rb1 = -ra1;
                    rb2 = -ra0;
                    break;
                // Any other kind, WIRE_FILTER included, gives a0 = 1 and zeros, matching the reset
                // in TwoWayXoverCalcR8th; frequency and g are not used.
                default: //WIRE_FILTER
                    ra0 = 1.0;
                    ra1 = 0.0;
                    ra2 = 0.0;
                    rb1 = 0.0;
                    rb2 = 0.0;
                    break;
            }

            // The a terms are stored as computed, but b1 and b2 are stored with their signs
            // flipped, so anything evaluating these sections has to take that sign into account.
            design.a0 = ra0;
            design.a1 = ra1;
            design.a2 = ra2;
            design.b1 = -rb1;
            design.b2 = -rb2;
        }
        #endregion
        
        #region Private Members
        private GraphHandle hpFrequencyHandle;
        private GraphHandle lpFrequencyHandle;
        #endregion Private Members

    }
}
