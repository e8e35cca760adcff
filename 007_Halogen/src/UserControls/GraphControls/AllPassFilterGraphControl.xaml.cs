/*
 * Shows a magnitude Bode area and a phase Bode area, and keeps one AllPassGraphControl plus one
 * AllPassHandlesControl on graphCanvas for each view model in AllPassFiltersItemsSource. Assigning
 * a new source detaches the old collection and clears the canvas. It then builds an entry for each
 * item of the new collection before subscribing to its CollectionChanged, and later resets,
 * additions and removals are mirrored item by item. Each graph's filter is also registered with
 * the shared PlotCompositeBode. Removals match view models by FilterNumber rather than by
 * reference, and removeAllAllPassGraphs uses canvas membership to tell which tracked graphs are
 * still live.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.UserControls.GraphControls
{
    /// <summary>
    /// Interaction logic for AllPassFilterGraphControl.xaml
    /// </summary>
    public partial class AllPassFilterGraphControl : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        #region Events
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Events


        #region Constructor
        public AllPassFilterGraphControl()
        {
            // Both areas share an octave-scaled X axis from 20 to 20e3; the magnitude area spans
            // 18 to -18 on Y and the phase area spans 180 to -180, the degree range that
            // CalcFilterPhase_deg returns.
            magnitudeArea = new PlotArea(20, 20e3, 18, -18, PlotScales.Octave, PlotScales.Linear, 420, 216, 420, true);
            phaseArea = new PlotArea(20, 20e3, 180, -180, PlotScales.Octave, PlotScales.Linear, 420, 216, 420, true);

            // The grid lines and X labels follow the magnitude area, while the Y labels come from
            // the phase area.
            this.XGrid = new PlotGridLines(this.magnitudeArea, PlotsAxis.X, 10);
            this.YGrid = new PlotGridLines(this.magnitudeArea, PlotsAxis.Y, 3);
            this.XGridLabels = new PlotGridLabels(this.magnitudeArea, PlotsAxis.X, 10);
            this.YPhaseLabels = new PlotGridLabels(this.phaseArea, PlotsAxis.Y, 60);

            // The areas, grids and composite plot are all built before InitializeComponent, so
            // they already exist when the XAML content is created.
            this.CompositeBodePlot = new PlotCompositeBode(this.MagnitudeArea, this.PhaseArea);

            this.InitializeComponent();
        }
        #endregion Constructor

        #region Private Members
        /// <summary>
        /// Handles get this Z index so they draw above the graph controls, which keep the Canvas
        /// default of 0.
        /// </summary>
        private const int handlesZIndex = 10;

        private PlotArea magnitudeArea;
        private PlotArea phaseArea;

        private PlotGridLabels xGridLabels;
        private PlotGridLabels yPhaseLabels;
        private PlotGridLines xGrid;
        private PlotGridLines yGrid;

        private PlotCompositeBode compositeBodePlot;

        // A collection of all pass graphs
        private Collection<AllPassGraphControl> allPassGraphs = new Collection<AllPassGraphControl>();
        /// <summary>
        /// addAllPassGraph adds to both lists in step, one graph and one handles control per view
        /// model; removeAllPassGraph only takes entries off the canvas, so both lists keep them
        /// until removeAllAllPassGraphs clears them.
        /// </summary>
        private Collection<AllPassHandlesControl> allPassHandles = new Collection<AllPassHandlesControl>();
        #endregion Private Members
        
        #region Dependency Properties
        /// <summary>
        /// The default is null, and the callback rewires collection tracking whenever a different
        /// collection is assigned.
        /// </summary>
        public static readonly DependencyProperty AllPassFiltersItemsSourceProperty = 
            DependencyProperty.Register("AllPassFiltersItemsSource", typeof(ObservableCollection<AllPassFilterProperty_VM>), typeof(AllPassFilterGraphControl),
            new FrameworkPropertyMetadata(null,
                new PropertyChangedCallback(OnAllPassFiltersItemsSourceChanged)));

        public ObservableCollection<AllPassFilterProperty_VM> AllPassFiltersItemsSource
        {
            get
            {
                return (ObservableCollection<AllPassFilterProperty_VM>)GetValue(AllPassFiltersItemsSourceProperty);
            }
            set 
            {
                SetValue(AllPassFiltersItemsSourceProperty, value);
            }
        }

        private static void OnAllPassFiltersItemsSourceChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so the instance comes from sender.
            AllPassFilterGraphControl allPassFilterGrapControl = sender as AllPassFilterGraphControl;

            ObservableCollection<AllPassFilterProperty_VM> oldValueCollection = e.OldValue as ObservableCollection<AllPassFilterProperty_VM>;
            if (oldValueCollection != null)
            {
                // A new delegate with the same target and method equals the one added earlier, so
                // -= detaches it, and the old collection no longer updates this control.
                oldValueCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(allPassFilterGrapControl.AllPassFiltersItemsSource_CollectionChanged);
                allPassFilterGrapControl.removeAllAllPassGraphs();
            }

            ObservableCollection<AllPassFilterProperty_VM> newValueCollection = e.NewValue as ObservableCollection<AllPassFilterProperty_VM>;
            if (newValueCollection != null)
            {
                // Existing items are added before subscribing, so each is added once and later
                // changes arrive only through the handler.
                foreach (AllPassFilterProperty_VM allPassFilter in newValueCollection)
                {
                    allPassFilterGrapControl.addAllPassGraph(allPassFilter);
                }

                newValueCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(allPassFilterGrapControl.AllPassFiltersItemsSource_CollectionChanged);
            }
        }

        private void AllPassFiltersItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset carries no item lists, so the canvas is rebuilt from the collection's
                // current contents.
                this.removeAllAllPassGraphs();
                foreach (AllPassFilterProperty_VM filter in (ObservableCollection<AllPassFilterProperty_VM>)sender)
                {
                    this.addAllPassGraph(filter);
                }
            }

            // Add, Remove and Replace are handled through the item lists; for a Replace, the new
            // item is added before the old one is removed.
            if (e.NewItems != null)
            {
                foreach (AllPassFilterProperty_VM newFilter in e.NewItems)
                {
                    this.addAllPassGraph(newFilter);
                }
            }

            if (e.OldItems != null)
            {
                foreach (AllPassFilterProperty_VM oldFilter in e.OldItems)
                {
                    this.removeAllPassGraph(oldFilter);
                }
            }
        }

        private void removeAllAllPassGraphs()
        {
            foreach (AllPassGraphControl graph in this.allPassGraphs)
            {
                // Graphs already taken off the canvas by removeAllPassGraph had their filter
                // removed from the composite plot at that point, so this check stops RemoveFilter
                // from running a second time for them.
                if (this.graphCanvas.Children.Contains(graph))
                {
                    this.CompositeBodePlot.RemoveFilter(graph.AllPassBodePlot.Filter);
                    this.graphCanvas.Children.Remove(graph);
                }
            }

            foreach (AllPassHandlesControl handle in this.allPassHandles)
            {
                this.graphCanvas.Children.Remove(handle);
            }

            // The lists are cleared after the loops, because changing a Collection while a foreach
            // is enumerating it throws.
            this.allPassGraphs.Clear();
            this.allPassHandles.Clear();
        }

        private void addAllPassGraph(AllPassFilterProperty_VM allPassFilterParams)
        {
            // Create the graph
            var allPassGraph = new AllPassGraphControl(this.MagnitudeArea, this.PhaseArea, allPassFilterParams);
            // The graph is built against the shared magnitude and phase areas, then tracked in the
            // list and placed on the canvas.
            this.allPassGraphs.Add(allPassGraph);
            this.graphCanvas.Children.Add(allPassGraph);

            // Add it to the existing composite plot
            this.CompositeBodePlot.AddFilter(allPassGraph.AllPassBodePlot.Filter);

            // Create the handles
            var allPassHandles = new AllPassHandlesControl(this.plotRectangle, allPassFilterParams, allPassGraph.AllPassBodePlot);
            // The handles need the XAML plotRectangle and the graph's own Bode plot, so they are
            // created after the graph; the local name shadows the field, which is reached through
            // this.
            this.allPassHandles.Add(allPassHandles);
            Canvas.SetZIndex(allPassHandles, AllPassFilterGraphControl.handlesZIndex);
            this.graphCanvas.Children.Add(allPassHandles);
        }

        private void removeAllPassGraph(AllPassFilterProperty_VM allPassFilterParams)
        {
            // Remove the filter graph
            AllPassGraphControl allPassGraph = null;
            AllPassHandlesControl allPassHandles = null;

            foreach (AllPassGraphControl graph in this.allPassGraphs)
            {
                // Matching is by FilterNumber and the loop does not stop early, so with several
                // matches the last one is used; with no match, nothing is removed.
                if (graph.AllPassFilterPropertyVM.FilterNumber == allPassFilterParams.FilterNumber)
                {
                    allPassGraph = graph;
                }
            }

            if (allPassGraph != null)
            {
                // The filter leaves the composite plot and the graph leaves the canvas, but the
                // graph stays in allPassGraphs.
                this.CompositeBodePlot.RemoveFilter(allPassGraph.AllPassBodePlot.Filter);
                this.graphCanvas.Children.Remove(allPassGraph);
            }

            // Remove the filter handles
            foreach (AllPassHandlesControl handle in this.allPassHandles)
            {
                // The handles are found the same way, independently of the graph search.
                if (handle.AllPassFilterPropertyVM.FilterNumber == allPassFilterParams.FilterNumber)
                {
                    allPassHandles = handle;
                }
            }

            if (allPassHandles != null)
            {
                this.graphCanvas.Children.Remove(allPassHandles);
            }
        }
        #endregion Dependency Properties

        #region Properties
        /// <summary>
        /// These are plain field-backed properties with no change notification; MagnitudeArea and
        /// PhaseArea are passed to every graph that addAllPassGraph creates.
        /// </summary>
        public PlotArea MagnitudeArea
        {
           get
           {
               return this.magnitudeArea;
           }
           set
           {
               this.magnitudeArea = value;
           }
        }
 
        public PlotArea PhaseArea
        {
            get
            {
                return this.phaseArea;
            }
            set
            {
                this.phaseArea = value;
            }
        }

        public PlotGridLabels XGridLabels
        {
            get
            {
                return this.xGridLabels;
            }
            set
            {
                this.xGridLabels = value;
            }
        }

        public PlotGridLabels YPhaseLabels
        {
            get
            {
                return this.yPhaseLabels;
            }
            set
            {
                this.yPhaseLabels = value;
            }
        }

        public PlotGridLines XGrid
        {
            get
            {
                return this.xGrid;
            }
            set
            {
                this.xGrid = value;
            }
        }

        public PlotGridLines YGrid
        {
            get
            {
                return this.yGrid;
            }
            set
            {
                this.yGrid = value;
            }
        }

        public PlotCompositeBode CompositeBodePlot
        {
            get
            {
                return this.compositeBodePlot;
            }
            set
            {
                this.compositeBodePlot = value;
            }
        }
        #endregion Properties
    }
}
