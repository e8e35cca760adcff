/*
 * Builds two plot areas, each paired with a Y-axis grid-label object, and exposes them as plain
 * properties. It also registers a bindable float ThresholdValue dependency property. The
 * constructor creates all four plot objects first and calls InitializeComponent last, so the
 * properties already hold instances when the XAML is loaded.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.View.UserControls.GraphControls;

namespace Elsalix.Rooster.View.UserControls.DialogControls
{
    /// <summary>
    /// Interaction logic for Meter_DynamicsCompLimiterControl.xaml
    /// </summary>
    public partial class Meter_DynamicsCompLimiterControl : System.Windows.Controls.UserControl
    {
        PlotArea _CompGainReductionPlotArea;
        PlotGridLabels _CompGainReductionLabels;
        PlotArea _CompSidechainPlotArea;
        PlotGridLabels _CompSidechainLabels;

        public Meter_DynamicsCompLimiterControl()
        {
            // The gain-reduction area uses an X range of 16 and false as its last argument. The
            // sidechain area below differs only in those two values, using -16 and true.
            CompGainReductionPlotArea = new PlotArea(
            0, 0, // Initial X and Y offsets 
            16, 0, // Initial X and Y ranges
            PlotScales.Linear,
            PlotScales.Linear,
            10, 108, 10, false);
            // The labels object takes the plot area instance, so it must be built after that area
            // is assigned. The sidechain labels repeat this with 4 instead of -4.
            CompGainReductionLabels = new PlotGridLabels(CompGainReductionPlotArea, PlotsAxis.Y, -4);

            CompSidechainPlotArea = new PlotArea(
            0, 0, // Initial X and Y offsets 
            -16, 0, // Initial X and Y ranges
            PlotScales.Linear, PlotScales.Linear,
            10, 108, 10, true);
            CompSidechainLabels = new PlotGridLabels(CompSidechainPlotArea, PlotsAxis.Y, 4);

            // Runs after the plot objects exist, so the XAML finds the four properties already
            // set.
            InitializeComponent();
        }

        #region Comp Gain Reduction PlotArea and Grid Lables

        public PlotArea CompGainReductionPlotArea
        {
            get
            {
                return _CompGainReductionPlotArea;
            }
            set
            {
                // The setter only swaps the field and raises no change notification, so a binding
                // already reading this property will not see a replacement. The other three
                // setters behave the same way.
                _CompGainReductionPlotArea = value;
            }
        }

        public PlotGridLabels CompGainReductionLabels
        {
            get
            {
                return _CompGainReductionLabels;
            }
            set
            {
                _CompGainReductionLabels = value;
            }
        }

        #endregion

        #region Comp Sidechain PlotArea and Grid Lables

        public PlotArea CompSidechainPlotArea
        {
            get
            {
                return _CompSidechainPlotArea;
            }
            set
            {
                _CompSidechainPlotArea = value;
            }
        }

        public PlotGridLabels CompSidechainLabels
        {
            get
            {
                return _CompSidechainLabels;
            }
            set
            {
                _CompSidechainLabels = value;
            }
        }

        #endregion

        #region Threshold DependencyProperty

        /// <summary>
        /// Like the gate indicator, this defaults to -10000f and has no change callback.
        /// </summary>
        public static readonly DependencyProperty ThresholdValueProperty = DependencyProperty.Register(
            "ThresholdValue", typeof(float), typeof(Meter_DynamicsCompLimiterControl), new FrameworkPropertyMetadata(-10000f));

        [Category("Elsalix")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public float ThresholdValue
        {
            get { return (float)GetValue(ThresholdValueProperty); }
            set { SetValue(ThresholdValueProperty, value); }
        }

        #endregion
    }
}
