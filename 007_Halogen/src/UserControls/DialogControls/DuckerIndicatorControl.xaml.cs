/*
 * A dialog user control whose code-behind holds only two bindable values, a float threshold and a
 * forced-duck flag. Both are dependency properties with no change callbacks, so any display built
 * from them comes from bindings rather than from this code.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.DialogControls
{
	/// <summary>
	/// Interaction logic for DuckerIndicatorControl.xaml
	/// </summary>
	public partial class DuckerIndicatorControl : UserControl
	{
		/// <summary>
		/// No validation or coercion is registered, so any float, including the default, is stored
		/// as given.
		/// </summary>
		public static readonly DependencyProperty ThresholdValueProperty = DependencyProperty.Register(
			"ThresholdValue",
			typeof (float),
			typeof (DuckerIndicatorControl),
			new FrameworkPropertyMetadata(-10000.0F));

		public static readonly DependencyProperty ForceDuckProperty = DependencyProperty.Register(
			"ForceDuck",
			typeof (bool),
			typeof (DuckerIndicatorControl),
			new FrameworkPropertyMetadata(false));

		public DuckerIndicatorControl()
		{
			InitializeComponent();
		}

		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Elsalix")]
		public float ThresholdValue
		{
			get { return (float) GetValue(ThresholdValueProperty); }
			set { SetValue(ThresholdValueProperty, value); }
		}

		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Elsalix")]
		public bool ForceDuck
		{
			get { return (bool) GetValue(ForceDuckProperty); }
			set { SetValue(ForceDuckProperty, value); }
		}
	}
}
