/*
 * Models a single-biquad horn-EQ filter whose corner frequency and bypass state are WPF dependency
 * properties, so they can be bound two-way to a HornEqProperty_VM. A change to either property
 * chooses the biquad type, a wire when bypassed and the horn-EQ type otherwise. It then recomputes
 * the coefficients and the graph handle and raises ParameterChanged for listeners such as
 * HornBodePlot. Until SetBindings is called, CornerFreq defaults to 1000 and Bypass to false.
 */
using System.Windows;
using System.Windows.Data;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{

    public class HornFilter : Filter
    {
        private GraphHandle hornHandle;
        public GraphHandle HornHandle
        {
            get
            {
                return hornHandle;
            }
            set
            {
                hornHandle = value;
                OnPropertyChanged("HornHandle");
            }
        }
        
        /// <summary>
        /// WPF runs the change callback only when the value actually changes, so setting the same
        /// frequency again does not recompute the filter.
        /// </summary>
        public static readonly DependencyProperty CornerFreqProperty = DependencyProperty.Register("CornerFreq", typeof(double), typeof(HornFilter), new FrameworkPropertyMetadata(1000.0, OnFilterParamChanged));

        public double CornerFreq
        {
            get { return (double)GetValue(CornerFreqProperty); }
            set { SetValue(CornerFreqProperty, value); }
        }

        public static readonly DependencyProperty BypassProperty = DependencyProperty.Register("Bypass", typeof(bool), typeof(HornFilter), new FrameworkPropertyMetadata(false, OnFilterParamChanged));

        public bool Bypass
        {
            get { return (bool)GetValue(BypassProperty); }
            set { SetValue(BypassProperty, value); }
        }

        /// <summary>
        /// Both properties share this callback, and it reads Bypass every time, so a frequency
        /// change while bypassed still produces a wire.
        /// </summary>
        private static void OnFilterParamChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            HornFilter hefilter = o as HornFilter;
            if (hefilter != null)
            {
                if (hefilter.Bypass)
                {
                    hefilter.InternalAlignment = BiQuad.BiQuadType.CBIQ_WIRE;
                }
                else
                {
                    hefilter.InternalAlignment = BiQuad.BiQuadType.CBIQ_HORN_EQ_FILTER;
                }

                hefilter.ComputeFilter();
            }
        }

        /// <summary>
        /// Holds the type last chosen by OnFilterParamChanged; when the constructor first calls
        /// ComputeFilter, it still has the enum's default value.
        /// </summary>
        public BiQuad.BiQuadType InternalAlignment
        {
            get;
            private set;
        }

        public HornFilter() 
        {
            // One biquad slot; calcBiQuadCoefficients writes only index 0.
            filterBiQuads = new BiQuadParam[1];
            // The handle must exist before ComputeFilter runs, because calcHandles writes to it.
            hornHandle = new GraphHandle();
            ComputeFilter();
        }

        public HornEqProperty_VM HornEqPropertyVM
        {
            get;
            private set;
        }

        public void SetBindings(HornEqProperty_VM filterParams)
        {
            HornEqPropertyVM = filterParams; 

            Binding binding = new Binding();
            binding.Source = filterParams;
            binding.Path = new PropertyPath("Frequency.RealValue");
            binding.Mode = BindingMode.TwoWay;
            // Two-way: a change to the view model's Frequency.RealValue updates CornerFreq and
            // recomputes the filter, and a set of CornerFreq is pushed back to the view model.
            BindingOperations.SetBinding(this, CornerFreqProperty, binding);

            binding = new Binding();
            binding.Source = filterParams;
            binding.Path = new PropertyPath("Bypass.Value");
            binding.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(this, BypassProperty, binding);
        }

        /// <summary>
        /// The order matters: coefficients and handles are updated before ParameterChanged fires,
        /// so listeners read fresh values.
        /// </summary>
        public void ComputeFilter()
        {
            calcBiQuadCoefficients();
            calcHandles();

            OnParameterChanged(new System.EventArgs());
        }

        private void calcHandles()
        {
            HornHandle.X = CornerFreq;
            // Y is fixed at 0, so the handle sits on the magnitude zero line and moves only
            // horizontally as the corner frequency changes.
            HornHandle.Y = 0;
            HornHandle.Visible = true;
        }

        private void calcBiQuadCoefficients()
        {
            // Only the alignment and the corner frequency affect the coefficients; the two zero
            // arguments are marked unused.
            BiQuad.SetFilter(InternalAlignment,
                             CornerFreq,
                             0,  //Unused
                             0,  //Unused
                             ref filterBiQuads[0]);
        }
    }
}
