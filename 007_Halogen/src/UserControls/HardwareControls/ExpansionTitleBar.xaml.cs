/*
 * A title bar for an expansion that shows the model name and opens the configured device's
 * property window. Each HardwareModel change copies the enum name into txtModelName. A double
 * click on the bar opens properties unless the configured expansion is BASIC_ENHANCED, while the
 * properties button opens them in every case. Both paths go through showDeviceProperties, which
 * expects a Port_VM DataContext whose configured device is a Device_VM.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.BridaNix.Utilities;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class ExpansionTitleBar : UserControl
    {
        #region Init
        public ExpansionTitleBar()
        {
            InitializeComponent();

            this.MouseDoubleClick += new MouseButtonEventHandler(TypeTitleBarControl_MouseDoubleClick);
            // Must follow InitializeComponent, which creates _imagebuttonProperties.
            CursorHelper.SetOnElement(ElsalixCursorType.Edit, _imagebuttonProperties);
        }

        #endregion

        #region Properties

        public static readonly DependencyProperty HardwareModelProperty =
            DependencyProperty.Register("HardwareModel", typeof(Elsalix.Rooster.ViewModel.Enums.DEVICE_MODEL), typeof(ExpansionTitleBar),
                           new FrameworkPropertyMetadata(Elsalix.Rooster.ViewModel.Enums.DEVICE_MODEL.DEFAULT, OnHardwareModelChanged));

        public DEVICE_MODEL HardwareModel
        {
            get { return (DEVICE_MODEL)GetValue(HardwareModelProperty); }
            set { SetValue(HardwareModelProperty, value); }
        }

        private static void OnHardwareModelChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                (source as ExpansionTitleBar).txtModelName.Text = e.NewValue.ToString();
            }
        }

        #endregion

        #region Event Handlers

        private void TypeTitleBarControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A configured device that is not an ExpansionBase_VM gives null, and the double click
            // is ignored. A DataContext that is not a Port_VM throws here.
            ExpansionBase_VM deviceVM = (this.DataContext as Port_VM).ConfiguredDeviceVM as ExpansionBase_VM;
            if (deviceVM != null && deviceVM.Model != DEVICE_MODEL.BASIC_ENHANCED)
                showDeviceProperties();
        }


        private void Properties_Click(object sender, RoutedEventArgs e)
        {
            showDeviceProperties();
        }

        private void showDeviceProperties()
        {
            // Throws if the configured device is missing or is not a Device_VM.
            BaseProperty_VM propVM = ((DataContext as Port_VM).ConfiguredDeviceVM as Device_VM).PropertyVM;
            VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.ShowModelProperties.Execute(propVM);
        }
        #endregion

    }
}
