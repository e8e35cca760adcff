/*
 * An expansion control whose content follows the device configured on a nested port, and whose
 * visual state follows the device status together with its family. The constructor sets the family
 * to EXP and fills gridExp once from the nested port's configured device. It then observes that
 * port, so each later change to ConfiguredDeviceVM refills gridExp through the dispatcher. A
 * DeviceStatus change passes the family and status through DeviceStatusAndFamilyUiStateConverter
 * and uses the resulting enum name as the visual state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.HardwareControls;
using Elsalix.VelveTia.MVVM;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class Exp1Control_BE : UserControl
    {
        #region Properties

        /// <summary>
        /// A plain CLR property, so setting it triggers no visual update. It only takes effect on
        /// the next DeviceStatus change.
        /// </summary>
        public FAMILY_TYPE FamilyType { get; set; }

        public static readonly DependencyProperty DeviceStatusProperty =
            DependencyProperty.Register("DeviceStatus", typeof(Enums.DEVICE_STATUS_UI_LEVEL), typeof(Exp1Control_BE),
            new FrameworkPropertyMetadata(Enums.DEVICE_STATUS_UI_LEVEL.DEFAULT, OnDeviceStatusChanged));

        public Enums.DEVICE_STATUS_UI_LEVEL DeviceStatus
        {
            get { return (Enums.DEVICE_STATUS_UI_LEVEL)GetValue(DeviceStatusProperty); }
            set { SetValue(DeviceStatusProperty, value); }
        }

        private static void OnDeviceStatusChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            Exp1Control_BE expControl = source as Exp1Control_BE;
            if (expControl != null)
                expControl.updateDisplayState();
        }

        private void updateDisplayState()
        {
            // The converter receives the family first and the status second. Its result must be a
            // DEVICE_FAMILY_STATUS_UI_STATE or the cast throws, and that result's name must match
            // a visual state in the XAML.
            DeviceStatusAndFamilyUiStateConverter converter = new DeviceStatusAndFamilyUiStateConverter();
            Object[] vals = { FamilyType, DeviceStatus };
            DEVICE_FAMILY_STATUS_UI_STATE state = (DEVICE_FAMILY_STATUS_UI_STATE)converter.DoConvert(vals, null, null, null);

            VisualStateManager.GoToState(this, state.ToString(), false);
        }

        #endregion

        #region Init

        public Exp1Control_BE(Port_VM portVM)
        {
            InitializeComponent();


            this.FamilyType = FAMILY_TYPE.EXP;

            // portVM's configured device must be an ExpansionBase_VM with a PortVM, or this line
            // throws. The same nested port is read again for the observer below.
            HardwareControlHelper.ConfiguredExpDeviceChanged(((portVM.ConfiguredDeviceVM as ExpansionBase_VM).PortVM).ConfiguredDeviceVM, gridExp, true);

            _observer = new PropertyObserver<Port_VM>((portVM.ConfiguredDeviceVM as ExpansionBase_VM).PortVM)
               .RegisterHandler(n => n.ConfiguredDeviceVM, dq);
        }

        #endregion

        /// <summary>
        /// Runs the gridExp refill through InvokeIfRequired, so the grid is only changed on its
        /// dispatcher thread even when the change notification comes from another thread.
        /// </summary>
        void dq(Port_VM n)
        {
            WPFThreadingHelper.InvokeIfRequired(() =>
            {
                HardwareControlHelper.ConfiguredExpDeviceChanged(n.ConfiguredDeviceVM, gridExp, true);
            });

        }

        private readonly PropertyObserver<Port_VM> _observer;
    }
}
