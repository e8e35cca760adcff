/*
 * Binds the inner name control to the first control item of the digital remote device after the
 * control loads. The view model comes from DataContext at that moment, so nothing is bound unless
 * it is a DR1Property_VM.
 */
#region Using Directives

#region Using Directives
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.View.UserControls.CommonControls;
using Elsalix.VelveTia.MVVM;
#endregion

#endregion

namespace Elsalix.Rooster.View.Windows.Property.Hardware {
    /// <summary>
    /// Interaction logic for DR1ModeControl.xaml
    /// </summary>
    public partial class DR1ModeControl : UserControl {

        private bool _loadedEventCalled;
        public DR1ModeControl() {
            InitializeComponent();
            Loaded += DR1ModeControl_Loaded;
        }
        private void DR1ModeControl_Loaded(object sender, RoutedEventArgs e) {
            // WPF can raise Loaded again when the control re-enters the visual tree, and this flag
            // stops the binding from being set up a second time.
            if (_loadedEventCalled) return;
            _loadedEventCalled = true;

            DR1Property_VM vm = DataContext as DR1Property_VM;
            if (vm != null) {
                System.Windows.Data.Binding levelBinding = new Binding();
                levelBinding.Source = (vm.DeviceVM as DigitalRemote_VM).ControlItemList[0];
                BindingOperations.SetBinding(_nameControl, NameControl.DataContextProperty, levelBinding);
            }
        }
    }
}
