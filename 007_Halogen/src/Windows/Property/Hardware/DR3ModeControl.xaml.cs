/*
 * Switches the DR3 property panel among three control modes. Each mode decides which device
 * control items are bound to the level and select name controls, and whether the editable control
 * list is shown. The first Loaded call captures the device view model and applies the current mode
 * and selection. It then registers observers so that changes to ControlMode or
 * SelectedControlIndex rerun ModeChanged and SelectionChanged. The device view model must be
 * captured first because ModeChanged reads its ControlItemList.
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
    /// Interaction logic for DR3ModeControl.xaml
    /// </summary>
    public partial class DR3ModeControl : UserControl {
        /// <summary>
        /// These are held in fields so that the observer registrations stay referenced for the
        /// control's lifetime.
        /// </summary>
        private PropertyObserver<DR3Property_VM> _observerControlIndex;
        private PropertyObserver<DigitalRemote_VM> _observerMode;

        private DigitalRemote_VM _digitalRemoteVM;

        private bool _loadedEventCalled;

        public DR3ModeControl() {
            InitializeComponent();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            // This guards against Loaded firing again, which would register a second pair of
            // observers.
            if (_loadedEventCalled) return;
            _loadedEventCalled = true;

            DR3Property_VM vm = DataContext as DR3Property_VM;
            _digitalRemoteVM = vm.DeviceVM as DigitalRemote_VM;

            ModeChanged(_digitalRemoteVM.ControlMode);
            SelectionChanged(vm.SelectedControlIndex);

            _observerMode = new PropertyObserver<DigitalRemote_VM>(_digitalRemoteVM)
                .RegisterHandler(n => n.ControlMode, n => ModeChanged(n.ControlMode));

            _observerControlIndex = new PropertyObserver<DR3Property_VM>(vm)
                .RegisterHandler(n => n.SelectedControlIndex, n => SelectionChanged(n.SelectedControlIndex));
        }

        private void ModeChanged(uint mode) {
            // A value that matches none of the three cases leaves the visibility and bindings
            // unchanged.
            DR3_CONTROL_MODE currentMode = (DR3_CONTROL_MODE)mode;
            switch (currentMode) {
                // SELECT_WITH_BOOLS needs at least two control items: item 0 drives the level
                // control and item 1 drives the select control, while the list stays hidden.
                case DR3_CONTROL_MODE.SELECT_WITH_BOOLS:
                    textblockControlListLabel.Text = string.Empty;
                    textblockControlListLabel.Visibility = System.Windows.Visibility.Collapsed;
                    stackpanelControlList.Visibility = System.Windows.Visibility.Collapsed;

                    // A Binding with only Source set and no Path makes the item itself the
                    // DataContext.
                    BindingOperations.ClearBinding(_nameLevelControl, NameControl.DataContextProperty);
                    System.Windows.Data.Binding levelBinding = new Binding();
                    levelBinding.Source = _digitalRemoteVM.ControlItemList[0];
                    BindingOperations.SetBinding(_nameLevelControl, NameControl.DataContextProperty, levelBinding);

                    BindingOperations.ClearBinding(_nameSelectControl, NameControl.DataContextProperty);
                    System.Windows.Data.Binding selectBinding = new Binding();
                    selectBinding.Source = _digitalRemoteVM.ControlItemList[1];
                    BindingOperations.SetBinding(_nameSelectControl, NameControl.DataContextProperty, selectBinding);

                    _stackpanelLevelControl.Visibility = System.Windows.Visibility.Visible;
                    _stackpanelSelectControl.Visibility = System.Windows.Visibility.Visible;
                    break;

                case DR3_CONTROL_MODE.SELECT_WITH_MOMENTARIES:
                    // SELECT_WITH_MOMENTARIES keeps item 0 on the level control, unbinds and hides
                    // the select control, and shows the list labelled as bools.
                    BindingOperations.ClearBinding(_nameLevelControl, NameControl.DataContextProperty);
                    System.Windows.Data.Binding levelBinding2 = new Binding();
                    levelBinding2.Source = _digitalRemoteVM.ControlItemList[0];
                    BindingOperations.SetBinding(_nameLevelControl, NameControl.DataContextProperty, levelBinding2);

                    _stackpanelLevelControl.Visibility = System.Windows.Visibility.Visible;
                    _stackpanelSelectControl.Visibility = System.Windows.Visibility.Collapsed;

                    BindingOperations.ClearBinding(_nameSelectControl, NameControl.DataContextProperty);

                    textblockControlListLabel.Text = SH.Get("String.HWPropWin.DRControl.LBL.DefineListOfBools");
                    textblockControlListLabel.Visibility = System.Windows.Visibility.Visible;
                    stackpanelControlList.Visibility = System.Windows.Visibility.Visible; 
                    break;
                case DR3_CONTROL_MODE.QUANTITY:
                    // QUANTITY uses neither name control, so both are unbound and hidden, and the
                    // list is labelled as a list of levels.
                    _stackpanelLevelControl.Visibility = System.Windows.Visibility.Collapsed;
                    BindingOperations.ClearBinding(_nameLevelControl, NameControl.DataContextProperty);

                    _stackpanelSelectControl.Visibility = System.Windows.Visibility.Collapsed;
                    BindingOperations.ClearBinding(_nameSelectControl, NameControl.DataContextProperty);

                    textblockControlListLabel.Text = SH.Get("String.HWPropWin.DRControl.LBL.DefineListOfLevels");
                    textblockControlListLabel.Visibility = System.Windows.Visibility.Visible;
                    stackpanelControlList.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
        }

        private void SelectionChanged(int selectedIndex) {
            DR3Property_VM vm = DataContext as DR3Property_VM;
            // The control-type combo box appears only in SELECT_WITH_MOMENTARIES mode, and it is
            // re-evaluated on each selection change.
            if (vm.ControlMode == DR3_CONTROL_MODE.SELECT_WITH_MOMENTARIES) {
                comboboxControlType.Visibility = System.Windows.Visibility.Visible;
            }
            else {
                comboboxControlType.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Scrolling is skipped for an empty list or a negative index such as -1. With two
            // entries and index 0, ControlList[0] is brought into view.
            if (vm.ControlList.Count > 0 && selectedIndex >= 0) {
                listboxControls.ScrollIntoView(vm.ControlList[selectedIndex]);
            }
        }

        private void buttonControl_Click(object sender, RoutedEventArgs e) {
            // Clicking the button moves keyboard focus to the list box of controls.
            listboxControls.Focus();
        }
    }
}
