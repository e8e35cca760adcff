/*
 * Models one low-shelf or high-shelf section as dependency properties (corner frequency, gain and
 * bypass) and turns them into biquad coefficients through BiQuad.SetFilter. Any change to those
 * properties or to Shelf goes through OnFilterParamChanged, which picks the design and recomputes
 * the single coefficient set and the handle. It then calls OnParameterChanged. SetBindings ties
 * the properties two-way to a ShelfFilterProperty_VM, so values edited there, or written there by
 * a drag, reach the filter.
 */
using System.Windows;
using System.Windows.Data;

using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class ShelfFilter : Filter
    {
        public enum FilterShelf
        {
            LowShelf,
            HighShelf
        };

        private FilterShelf shelf;
        private GraphHandle shelfHandle;

        public FilterShelf Shelf
        {
            get { return shelf; }
            // Shelf is a plain property, so its setter calls the dependency-property callback
            // itself to trigger a recomputation.
            set { shelf = value; OnPropertyChanged("Shelf"); OnFilterParamChanged(this, default(DependencyPropertyChangedEventArgs)); }
        }

        /// <summary>
        /// Gain defaults to 0 dB and CornerFreq to 1000 Hz, so an unbound filter places its handle
        /// at (1000, 0).
        /// </summary>
        public static readonly DependencyProperty GainProperty =
           DependencyProperty.Register("Gain", typeof(double), typeof(ShelfFilter), new FrameworkPropertyMetadata(0.0, OnFilterParamChanged));

        public double Gain
        {
            get { return (double)GetValue(GainProperty); }
            set { SetValue(GainProperty, value); }
        }

        public static readonly DependencyProperty CornerFreqProperty =
               DependencyProperty.Register("CornerFreq", typeof(double), typeof(ShelfFilter), new FrameworkPropertyMetadata(1000.0, OnFilterParamChanged));

        public double CornerFreq
        {
            get { return (double)GetValue(CornerFreqProperty); }
            set { SetValue(CornerFreqProperty, value); }
        }

        public static readonly DependencyProperty BypassProperty =
            DependencyProperty.Register("Bypass", typeof(bool), typeof(ShelfFilter), new FrameworkPropertyMetadata(false, OnFilterParamChanged));

        public bool Bypass
        {
            get { return (bool)GetValue(BypassProperty); }
            set { SetValue(BypassProperty, value); }
        }

        /// <summary>
        /// Bypass takes priority over the shelf type. When bypass is off and no view model is set
        /// yet, InternalAlignment keeps its previous value. On a new instance that value is
        /// CBIQ_WIRE, the enum's zero value, which gives a pass-through response.
        /// </summary>
        private static void OnFilterParamChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ShelfFilter sh = o as ShelfFilter;

            if(sh != null)
            {
                if (sh.Bypass)
                    sh.InternalAlignment = BiQuad.BiQuadType.CBIQ_WIRE;
                else if (sh.ShelfFilterPropertyVM != null)
                    if (sh.Shelf == FilterShelf.LowShelf)
                        sh.InternalAlignment = BiQuad.BiQuadType.CBIQ_LOW_SHELVING;
                    else
                        sh.InternalAlignment = BiQuad.BiQuadType.CBIQ_HIGH_SHELVING;

                // Recomputed even when the alignment is unchanged, because the frequency or the
                // gain may be what changed.
                sh.ComputeFilter();
            }
        }

        public BiQuad.BiQuadType InternalAlignment { get; private set; }
        public GraphHandle ShelfHandle
        {
            get { return shelfHandle; }
            set { shelfHandle = value; OnPropertyChanged("ShelfHandle"); }
        }
        public ShelfFilterProperty_VM ShelfFilterPropertyVM { get; private set; }
        
        public ShelfFilter(FilterShelf shelf)
        {
            this.shelf = shelf;
            // Holds one section. calcBiQuadCoefficients writes into element 0, so the array must
            // exist before ComputeFilter runs.
            filterBiQuads = new BiQuadParam[1];
            // Must exist before ComputeFilter runs, because calcHandles writes into it.
            this.shelfHandle = new GraphHandle();
            ComputeFilter();
        }

        public void SetBindings(ShelfFilterProperty_VM filterParams)
        {
            // Stored before the bindings are set. Each binding can push a value and fire
            // OnFilterParamChanged, which selects a shelving design only once this property is
            // non-null.
            ShelfFilterPropertyVM = filterParams;

            Binding b = new Binding();
            b.Source = filterParams;
            b.Path = new PropertyPath("Frequency.RealValue");
            b.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, CornerFreqProperty, b);

            b = new Binding();
            b.Source = filterParams;
            b.Path = new PropertyPath("Gain.RealValue");
            b.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, GainProperty, b);

            b = new Binding();
            b.Source = filterParams;
            b.Path = new PropertyPath("Bypass.Value");
            b.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, BypassProperty, b);
        }

        public void ComputeFilter()
        {
            calcBiQuadCoefficients();
            calcHandles();
            OnParameterChanged(new System.EventArgs());
        }

        private void calcHandles()
        {
            // The handle stays in frequency and gain units, and ShelfBodePlot converts it to plot
            // coordinates.
            ShelfHandle.X = CornerFreq;
            ShelfHandle.Y = Gain;
            ShelfHandle.Visible = true;
        }

        private void calcBiQuadCoefficients()
        {
            // Q is passed as 0. SetFilter raises it to its 0.025 floor, and the shelving branches
            // do not read it.
            BiQuad.SetFilter(InternalAlignment, CornerFreq, Gain, 0.0, ref filterBiQuads[0]);
        }
    }
}
