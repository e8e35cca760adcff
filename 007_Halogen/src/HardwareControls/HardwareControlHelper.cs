/*
 * Rebuilds a device's EXP panel so that it holds the control matching the device's model. The
 * panel is cleared, one EXP0 or EXP1 control (normal or birds-eye variant) is created, and it is
 * given the port as its DataContext. It is then bound to the device's drag-and-drop highlight
 * state and, through a converter, to the configured device's status. Models other than EXP0 and
 * EXP1 leave the panel empty.
 */
#region Using Directives

using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Windows.Data;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.UserControls.HardwareControls;

#endregion Using Directives

namespace Elsalix.Rooster.View.HardwareControls
{
    internal static class HardwareControlHelper
    {
        /// <summary>
        /// Requires deviceVM to be a Device_VM, because the switch reads Model through an `as`
        /// cast. EXP1 additionally requires an ExpansionBase_VM, whose ExpansionPortVM is passed to
        /// the control's constructor.
        /// </summary>
        public static void ConfiguredExpDeviceChanged(BaseDevice_VM deviceVM, StackPanel gridEXP, bool isBirdsEye = false)
        {
            // Clearing first keeps the panel at zero or one child, even when this runs repeatedly
            // for the same panel.
            gridEXP.Children.Clear();

            // Create drag n drop highlight state binding.
            var bindDnDHighlightState = new Binding()
            {
                Source = deviceVM,
                Path = new PropertyPath("UIDnDHighlightState"),
                Mode = BindingMode.OneWay
            };
            // Create device status binding.
            var bindDeviceStatus = new Binding()
            {
                Source = deviceVM,
                Path = new PropertyPath("PortVM.ConfiguredDeviceVM.DeviceStatus"),
                Converter = new DeviceStatusUiLevelConverter(),
                Mode = BindingMode.OneWay
            };

            // b/c this handler can be called when switching between port lifetimes this model type can mismatch since we don't have a bevy of bindings on it.
            switch ((deviceVM as Device_VM).Model)
            {
                // Only the full EXP0 control receives the highlight binding; its birds-eye variant
                // is bound to status alone.
                case DEVICE_MODEL.EXP0:
                    if (isBirdsEye)
                    {
                        var uiDevice = new Exp0Control_BE();
                        // The DataContext is the port, not the device. The status binding starts
                        // from deviceVM and walks PortVM.ConfiguredDeviceVM, so it follows
                        // whichever device the port currently has configured.
                        uiDevice.DataContext = ((BaseDevice_VM)deviceVM).PortVM;
                        uiDevice.SetBinding(Exp0Control_BE.DeviceStatusProperty, bindDeviceStatus);
                        gridEXP.Children.Add(uiDevice);
                    }
                    else
                    {
                        var uiDevice = new Exp0Control();
                        uiDevice.DataContext = ((BaseDevice_VM)deviceVM).PortVM;
                        uiDevice.SetBinding(Exp0Control.DeviceStatusProperty, bindDeviceStatus);
                        uiDevice.SetBinding(Exp0Control.UIDnDHighlightStateProperty, bindDnDHighlightState);
                        gridEXP.Children.Add(uiDevice);
                    }
                    break;
                // For EXP1, the birds-eye control gets only the status binding and the full
                // control gets only the highlight binding.
                case DEVICE_MODEL.EXP1:
                    {
                        if (isBirdsEye)
                        {
                            var uiDevice = new Exp1Control_BE((deviceVM as ExpansionBase_VM).ExpansionPortVM);
                            uiDevice.DataContext = ((BaseDevice_VM)deviceVM).PortVM;
                            uiDevice.SetBinding(Exp1Control_BE.DeviceStatusProperty, bindDeviceStatus);
                            gridEXP.Children.Add(uiDevice);
                        }
                        else
                        {
                            var uiDevice = new Exp1Control((deviceVM as ExpansionBase_VM).ExpansionPortVM);
                            uiDevice.DataContext = ((BaseDevice_VM)deviceVM).PortVM;
                            uiDevice.SetBinding(Exp1Control.UIDnDHighlightStateProperty, bindDnDHighlightState);
                            gridEXP.Children.Add(uiDevice);
                        }
                    }
                    break;
            }
        }

    }
}
