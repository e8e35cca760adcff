/*
 * Keeps a title control's visual state in step with two dependency properties, FamilyType and
 * DeviceStatus. A change to either one recomputes the state from both current values through
 * DeviceStatusAndFamilyUiStateConverter. As a result, the order in which the two are set does not
 * matter, and the state always reflects the latest pair.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.View.Converters;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
	public partial class TitleNameControl_BE : UserControl
	{
    /// <summary>
    /// Defaults to DEFAULT. The handler fires only when the value actually changes, so assigning
    /// the default value triggers no update.
    /// </summary>
    public static readonly DependencyProperty DeviceStatusProperty = (DependencyProperty) DependencyProperty.Register (
          "DeviceStatus",
          typeof (DEVICE_STATUS_UI_LEVEL),
          typeof (TitleNameControl_BE),
          new FrameworkPropertyMetadata (DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged)
      );

		public DEVICE_STATUS_UI_LEVEL DeviceStatus
		{
			get { return (DEVICE_STATUS_UI_LEVEL) GetValue (DeviceStatusProperty); }
			set { SetValue (DeviceStatusProperty, value); }
		}

      static void OnDeviceStatusChanged (DependencyObject source, DependencyPropertyChangedEventArgs e)
      {
        TitleNameControl_BE control = source as TitleNameControl_BE;
        if (control != null)
        {
          control.updateDisplayState ();

				}
    }

    /// <summary>
    /// Changes run the same update as DeviceStatus.
    /// </summary>
    public static readonly DependencyProperty FamilyTypeProperty = (DependencyProperty) DependencyProperty.Register (
            "FamilyType"                               ,
            typeof (FAMILY_TYPE)                           ,
            typeof (TitleNameControl_BE)                       ,
            new FrameworkPropertyMetadata (FAMILY_TYPE.DEFAULT, OnFamilyTypeChanged)
        );

      [System.ComponentModel.DesignerSerializationVisibilityAttribute (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
      [System.ComponentModel.Bindable (true)]
      [System.ComponentModel.Category ("Elsalix")]
      public FAMILY_TYPE FamilyType {
        get { return (FAMILY_TYPE) GetValue (FamilyTypeProperty); }
        set { SetValue (FamilyTypeProperty, value); }
      }

      static void OnFamilyTypeChanged (DependencyObject source, DependencyPropertyChangedEventArgs e)
      {
      TitleNameControl_BE control = source as TitleNameControl_BE;
      if (control != null)
      {
        control.updateDisplayState ();

      }
      }
   
    /// <summary>
    /// The converter takes the values as an array in the order FamilyType, DeviceStatus, and the
    /// remaining arguments are passed as null.
    /// </summary>
    private void updateDisplayState ()
    {
      DeviceStatusAndFamilyUiStateConverter converter = new DeviceStatusAndFamilyUiStateConverter();

             var result = converter.DoConvert (new object[] {
        FamilyType,
        DeviceStatus
			    }, null, null, null);
             
      // Unboxing throws if the converter returns anything but a DEVICE_FAMILY_STATUS_UI_STATE.
      // That value's name becomes the visual state name, applied without transitions.
      DEVICE_FAMILY_STATUS_UI_STATE stepState = (DEVICE_FAMILY_STATUS_UI_STATE) (result);
  	  VisualStateManager.GoToState (this, stepState.ToString(), false);

    }
  	
    /// <summary>
    /// Initializes a new instance of the <see cref="TitleNameControl_BE"/> class.
    /// </summary>

    public TitleNameControl_BE()
		{
			InitializeComponent();
		}
	}
}
