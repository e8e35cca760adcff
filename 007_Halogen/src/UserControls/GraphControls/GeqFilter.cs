/*
 * Draws a graphic-equalizer curve by turning the gains of its bands into biquad coefficients for
 * the base Filter. Assigning GeqPropertyVM binds the PerfectQ, Bypass and band-list properties
 * one-way to that view model. Changes to PerfectQ or Bypass, and changes to any band gain's
 * RealValue, all lead to ComputeFilter. ComputeFilter recalculates the coefficients and then
 * raises OnParameterChanged. GeqPropertyVM must be assigned before ComputeFilter runs, because the
 * calculation reads that view model directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    public class GeqFilter : Filter
    {
        /// <summary>
        /// Defaults to true. A bound value that is also true raises no change callback, so
        /// SetBindings ends with its own ComputeFilter call.
        /// </summary>
        public static readonly DependencyProperty PerfectQProperty
            = DependencyProperty.Register("PerfectQ",
                                            typeof(Boolean),
                                            typeof(GeqFilter),
                                            new FrameworkPropertyMetadata(true,
                                                                          new PropertyChangedCallback(
                                                                              OnGeqParamaterChanged)));

        public static readonly DependencyProperty BypassProperty
            = DependencyProperty.Register("Bypass",
                                            typeof(Boolean),
                                            typeof(GeqFilter),
                                            new FrameworkPropertyMetadata(true,
                                                                          new PropertyChangedCallback(
                                                                              OnGeqParamaterChanged)));

        /// <summary>
        /// Holds the band list. Each new list replaces the gain observers, so edits to a band's
        /// gain redraw the curve.
        /// </summary>
        public static readonly DependencyProperty GeqFiltersItemsSourceProperty
            = DependencyProperty.Register("GeqFiltersItemsSource",
                                            typeof(ObservableCollection<GeqFilterProperty_VM>),
                                            typeof(GeqFilter),
                                            new FrameworkPropertyMetadata(null,
                                                                          new PropertyChangedCallback(
                                                                              OnGeqFiltersItemsSourceChanged)));

        /// <summary>
        /// Holds one observer per band, in list order, so each handler stays registered for as long
        /// as the array refers to it.
        /// </summary>
        private PropertyObserver<SystemLevel_VM>[] _gainPropertyObserver;

        private GeqProperty_VM _geqPropetyVM;

        private GeqCoefCalculator geqCoefCalc = new GeqCoefCalculator();

        /// <summary>
        /// Starts with room for 30 biquad sections. The coefficient calculator fills them through a
        /// ref parameter.
        /// </summary>
        public GeqFilter()
        {
            filterBiQuads = new BiQuadParam[30];
        }

        public GeqProperty_VM GeqPropertyVM
        {
            get { return _geqPropetyVM; }
            set
            {
                _geqPropetyVM = value;
                SetBindings(_geqPropetyVM);
            }
        }

        public Boolean PerfectQ
        {
            get { return (Boolean) GetValue(PerfectQProperty); }
            set { SetValue(PerfectQProperty, value); }
        }

        public Boolean Bypass
        {
            get { return (Boolean) GetValue(BypassProperty); }
            set { SetValue(BypassProperty, value); }
        }

        public ObservableCollection<GeqFilterProperty_VM> GeqFiltersItemsSource
        {
            get { return (ObservableCollection<GeqFilterProperty_VM>) GetValue(GeqFiltersItemsSourceProperty); }
            set { SetValue(GeqFiltersItemsSourceProperty, value); }
        }

        private static void OnGeqFiltersItemsSourceChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            var geqFilter = sender as GeqFilter;

            var itemsSource = e.NewValue as ObservableCollection<GeqFilterProperty_VM>;

            if (itemsSource != null)
            {
                // A new array replaces the one for the previous list. A null list leaves the old
                // observers in place.
                geqFilter._gainPropertyObserver = new PropertyObserver<SystemLevel_VM>[itemsSource.Count];

                int gainPropertyObserverIndex = 0;
                foreach (var geqBand in itemsSource)
                {
                    geqFilter.addGeqBand(geqBand, gainPropertyObserverIndex++);
                }
            }
        }

        private void addGeqBand(GeqFilterProperty_VM geqBand, int index)
        {
            // Watches only RealValue of the band's Gain; a change there recomputes the whole
            // filter.
            this._gainPropertyObserver[index] =
                (new PropertyObserver<SystemLevel_VM>(geqBand.Gain)).RegisterHandler(vm => vm.RealValue, vm =>
                                                                                                             {
                                                                                                                 ComputeFilter();
                                                                                                             });
        }

        private void Gain_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ComputeFilter();
        }

        private static void OnGeqParamaterChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var geqFilter = o as GeqFilter;
            if (geqFilter != null)
            {
                geqFilter.ComputeFilter();
            }
        }

        /// <summary>
        /// Binding GeqFilters makes OnGeqFiltersItemsSourceChanged register the gain observers. The
        /// PerfectQ and Bypass bindings may each recompute once if their values differ from true.
        /// </summary>
        public void SetBindings(GeqProperty_VM geqParams)
        {
            Binding binding = new Binding();
            binding.Source = geqParams;
            binding.Path = new PropertyPath("PerfectQ.Value");
            binding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(this, PerfectQProperty, binding);

            binding = new Binding();
            binding.Source = geqParams;
            binding.Path = new PropertyPath("GeqFilters");
            binding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(this, GeqFiltersItemsSourceProperty, binding);

            binding = new Binding();
            binding.Source = geqParams;
            binding.Path = new PropertyPath("Bypass.Value");
            binding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(this, BypassProperty, binding);

            // Ensures the curve is computed at least once, even when no bound value raised a
            // change callback.
            ComputeFilter();
        }

        /// <summary>
        /// Computes coefficients first so that listeners of OnParameterChanged see the updated
        /// sections.
        /// </summary>
        public void ComputeFilter()
        {
            calcBiQuadCoefficients();
            OnParameterChanged(new EventArgs());
        }

        private void calcBiQuadCoefficients()
        {
            // Reads Bypass from the view model rather than from the dependency property, so the
            // result follows the model's current value.
            if (_geqPropetyVM.Bypass.Value)
            {
                // Sets every section, including any past the band count, to a0 = 1 with all other
                // coefficients at 0, a pass-through set.
                for (int i = 0; i < filterBiQuads.Length; i++)
                {
                    filterBiQuads[i].a0 = 1.0;
                    filterBiQuads[i].a1 = 0.0;
                    filterBiQuads[i].a2 = 0.0;
                    filterBiQuads[i].b1 = 0.0;
                    filterBiQuads[i].b2 = 0.0;
                }

                return;
            }

            // BandIndex must lie in 0..Count-1, or the write throws. With bands whose BandIndex
            // values are 2, 0 and 1, gains land at slots 2, 0, 1, so the array ends up ordered by
            // index. A repeated index overwrites the earlier gain and leaves a slot at 0.0.
            double[] geqBandGains = new double[_geqPropetyVM.GeqFilters.Count];
            foreach (var geqBand in _geqPropetyVM.GeqFilters)
            {
                geqBandGains[geqBand.BandIndex] = geqBand.Gain.RealValue;
            }
            // PerfectQ is passed through to the calculator, which rewrites filterBiQuads in place.
            geqCoefCalc.CalcNewCoefs(geqBandGains, ref filterBiQuads, _geqPropetyVM.PerfectQ.Value);
        }
    }
}
