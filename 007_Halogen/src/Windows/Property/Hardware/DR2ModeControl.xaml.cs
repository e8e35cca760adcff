/*
 * Switches the DR2 property panel between its two control modes and keeps the selected list entry
 * in view. On the first load it captures the device view model and applies the current mode and
 * selection directly. It then registers observers so that later changes to ControlMode or
 * SelectedControlIndex rerun the same two methods. ModeChanged reads the captured device view
 * model, so that field must be set before either method runs.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.View.UserControls.CommonControls;
using Elsalix.VelveTia.MVVM;
using System;
using Elsalix.VelveTia.Utilities;

#endregion

namespace Elsalix.Rooster.View.Windows.Property.Hardware {
    /// <summary>
    /// Interaction logic for DR2ModeControl.xaml
    /// </summary>
    public partial class DR2ModeControl : UserControl {
        /// <summary>
        /// The observers are kept in fields so that their registrations stay referenced for as long
        /// as the control exists.
        /// </summary>
        private PropertyObserver<DR2Property_VM> _observerControlIndex;
        private PropertyObserver<DigitalRemote_VM> _observerMode;

        private DigitalRemote_VM _digitalRemoteVM;

        private bool _loadedEventCalled;

        public DR2ModeControl() {
            InitializeComponent();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            // Loaded can fire more than once, and this guard stops the observers from being
            // registered again.
            if (_loadedEventCalled) return;
            _loadedEventCalled = true;

            DR2Property_VM vm = DataContext as DR2Property_VM;
            _digitalRemoteVM = vm.DeviceVM as DigitalRemote_VM;

            // Applying the current values first makes the panel match the device before any change
            // notification arrives.
            ModeChanged(_digitalRemoteVM.ControlMode);
            SelectionChanged(vm.SelectedControlIndex);

            _observerMode = new PropertyObserver<DigitalRemote_VM>(_digitalRemoteVM)
                .RegisterHandler(n => n.ControlMode, n => ModeChanged(n.ControlMode));

            _observerControlIndex = new PropertyObserver<DR2Property_VM>(vm)
                .RegisterHandler(n => n.SelectedControlIndex, n => SelectionChanged(n.SelectedControlIndex));
        }

        private void ModeChanged(uint mode) {
            // A mode value outside the two cases below falls through the switch and leaves the
            // panel as it was.
            DR2_CONTROL_MODE currentMode = (DR2_CONTROL_MODE)mode;
            switch (currentMode) {
                case DR2_CONTROL_MODE.PAIR_OF_TOGGLES:
                    textblockControlListLabel.Text = string.Empty;
                    textblockControlListLabel.Visibility = System.Windows.Visibility.Collapsed;
                    stackpanelControlList.Visibility = System.Windows.Visibility.Collapsed;

                    // In PAIR_OF_TOGGLES mode the control list is hidden and the select control's
                    // DataContext points at control item 0.
                    BindingOperations.ClearBinding(_nameSelectControl, NameControl.DataContextProperty);
                    System.Windows.Data.Binding selectBinding = new Binding();
                    selectBinding.Source = _digitalRemoteVM.ControlItemList[0];
                    BindingOperations.SetBinding(_nameSelectControl, NameControl.DataContextProperty, selectBinding);

                    _stackpanelSelectControl.Visibility = System.Windows.Visibility.Visible;
                    break;

                case DR2_CONTROL_MODE.SELECT_WITH_MOMENTARIES:
                    // In SELECT_WITH_MOMENTARIES mode the select control's binding is dropped and
                    // the list is shown instead, labelled as a list of bools.
                    _stackpanelSelectControl.Visibility = System.Windows.Visibility.Collapsed;
                    BindingOperations.ClearBinding(_nameSelectControl, NameControl.DataContextProperty);

                    textblockControlListLabel.Text = SH.Get("String.HWPropWin.DRControl.LBL.DefineListOfBools");
                    textblockControlListLabel.Visibility = System.Windows.Visibility.Visible;
                    stackpanelControlList.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
        }

        private void SelectionChanged(int selectedIndex) {
            DR2Property_VM vm = DataContext as DR2Property_VM;
            // The control-type combo box shows only in SELECT_WITH_MOMENTARIES mode.
            if (vm.ControlMode == DR2_CONTROL_MODE.SELECT_WITH_MOMENTARIES) {
                comboboxControlType.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                comboboxControlType.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Scrolling is skipped for an empty list or a negative index such as -1. With three
            // entries and index 1, ControlList[1] is scrolled into view.
            if (vm.ControlList.Count > 0 && selectedIndex >= 0) {
                listboxControls.ScrollIntoView(vm.ControlList[selectedIndex]);
            }
        }

        private void buttonControl_Click(object sender, RoutedEventArgs e) {
            listboxControls.Focus();
        }

    }
}
