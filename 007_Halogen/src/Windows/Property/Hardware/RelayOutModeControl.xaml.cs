/*
 * Shows the icon and name of a logic relay device's first control item in a relay-output property
 * panel, and keeps them in step with the device's control mode. On the first Loaded event, the
 * code takes the device view model from the RelayOutProperty_VM DataContext and applies the
 * current mode once. It then registers a PropertyObserver so that each later ControlMode change
 * calls ModeChanged again. ModeChanged rebuilds the image and name bindings against
 * ControlItemList[0].
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elsalix.Rooster.View.Converters;
using Elsalix.VelveTia.MVVM;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.View.UserControls.CommonControls;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    public partial class RelayOutModeControl : UserControl
    {
        #region -- Private Members --

        Binding _bindingImage;
        Binding _bindingName;
        PropertyObserver<LogicRelayIO_VM> _observerMode;
        LogicRelayIO_VM _logicRelayIoVm;
        bool _loadedEventCalled = false; //only catch the first loaded event

        #endregion

        #region -- Constructors --     

        public RelayOutModeControl()
        {
            InitializeComponent();
            this.Loaded += RelayOutModeControl_Loaded;
        }
        #endregion

        #region -- Private Methods --

        private void RelayOutModeControl_Loaded(object sender, RoutedEventArgs e)
        {
            //for some reason, we're getting two Loaded events, so filter out the second
            if(_loadedEventCalled)
            {
                return;
            }

            _loadedEventCalled = true;   

            var vm = DataContext as RelayOutProperty_VM;
            // If the DataContext is not a RelayOutProperty_VM, nothing is bound and no observer is
            // registered; because the flag is already set, a later Loaded event will not retry.
            if (vm != null)
            {
                _logicRelayIoVm = vm.DeviceVM as LogicRelayIO_VM;
                // Fills the view from the current mode before the observer is attached, so the
                // icon and name appear even if ControlMode never changes.
                ModeChanged(_logicRelayIoVm.ControlMode);

                _observerMode = new PropertyObserver<LogicRelayIO_VM>(_logicRelayIoVm).
                    RegisterHandler(n => n.ControlMode, n => ModeChanged(n.ControlMode)); 
            }
        }

        private void ModeChanged(LOGICIN_CONTROL_MODE mode)
        {
            //icon
            if (_bindingImage != null)
            {
                // Drops the previous image binding before a new one replaces it.
                BindingOperations.ClearBinding(_imageControl, Image.SourceProperty);
            }
            _bindingImage = new Binding();
            _bindingImage.Source = _logicRelayIoVm.ControlItemList[0];
            _bindingImage.Converter = new ControlTypeToImage();
            _bindingImage.Path = new PropertyPath("Type");
            BindingOperations.SetBinding(_imageControl, Image.SourceProperty, _bindingImage);
            
            //name           
            _bindingName = new Binding();
            _bindingName.Source = _logicRelayIoVm.ControlItemList[0];
            BindingOperations.SetBinding(_nameControl, NameControl.DataContextProperty, _bindingName);
        }
        #endregion
    }
}
