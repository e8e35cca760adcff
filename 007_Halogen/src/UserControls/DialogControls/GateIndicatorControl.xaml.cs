/*
 * Declares a user control whose code-behind only loads its XAML and registers one bindable float
 * dependency property, ThresholdValue.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.DialogControls
{
    /// <summary>
    /// Interaction logic for GateIndicatorControl.xaml
    /// </summary>
    public partial class GateIndicatorControl : System.Windows.Controls.UserControl
    {
        public GateIndicatorControl()
        {
            InitializeComponent();
        }

        #region Threshold DependencyProperty

        /// <summary>
        /// The default of -10000f holds until a value is set or bound; no change callback is
        /// registered, so a new value runs no code in this class.
        /// </summary>
        public static readonly DependencyProperty ThresholdValueProperty =
           DependencyProperty.Register("ThresholdValue", typeof(float), typeof(GateIndicatorControl), new FrameworkPropertyMetadata(-10000f));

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
