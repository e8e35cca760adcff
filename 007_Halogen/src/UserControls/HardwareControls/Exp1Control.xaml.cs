/*
 * Code-behind for a control that shows an expansion port and the device configured on it. The
 * constructor takes a Port_VM whose configured device is an ExpansionBase_VM. It draws that
 * expansion's own port device into gridExp, then watches that inner port so gridExp is redrawn
 * whenever its configured device changes. Mouse handlers treat DataContext as a Port_VM and
 * forward selection, model picking and property display to commands on the hardware workspace view
 * model. UIDnDHighlightState drives animated visual states.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using Elsalix.Rooster.View.HardwareControls;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for Exp1Control.xaml
    /// </summary>
    public partial class Exp1Control : UserControl
    {
        #region PUBLIC PROPERTIES
        /// <summary>
        /// Defaults to NORMAL. Each change is turned into a VisualState of the same name.
        /// </summary>
        public static readonly DependencyProperty UIDnDHighlightStateProperty =
            DependencyProperty.Register("UIDnDHighlightState", typeof(UI_DND_HIGHLIGHT_STATE), typeof(Exp1Control),
            (new FrameworkPropertyMetadata(UI_DND_HIGHLIGHT_STATE.NORMAL, new PropertyChangedCallback(OnUIDnDHighlightStateChanged))));
        #endregion

        #region PUBLIC CONSTRUCTORS

        public Exp1Control(Port_VM portVM)
        {
            InitializeComponent();

            this.FamilyType = FAMILY_TYPE.EXP;

            // portVM.ConfiguredDeviceVM must be an ExpansionBase_VM. Otherwise the as-cast yields
            // null and the dereference throws. This first call draws the current state before any
            // change is observed.
            HardwareControlHelper.ConfiguredExpDeviceChanged((portVM.ConfiguredDeviceVM as ExpansionBase_VM).PortVM.ConfiguredDeviceVM, gridExp);

            // The observer watches the inner expansion port, not portVM itself. Its handler goes
            // through WPFThreadingHelper.InvokeIfRequired before it touches gridExp, which is a UI
            // element.
            this._observer = new PropertyObserver<Port_VM>((portVM.ConfiguredDeviceVM as ExpansionBase_VM).PortVM)
            .RegisterHandler(n => n.ConfiguredDeviceVM, n => WPFThreadingHelper.InvokeIfRequired(() =>
            {
                HardwareControlHelper.ConfiguredExpDeviceChanged(n.ConfiguredDeviceVM, gridExp);
            }));

            //set cursor for the device grid
            CursorHelper.SetOnElement(ElsalixCursorType.PointHand, this.gridDevice);
        }

        #endregion

        #region MEMBERS

        /// <summary>
        /// Holds the observer in a field so it stays referenced for as long as the control does.
        /// </summary>
        readonly PropertyObserver<Port_VM> _observer;

        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Set to EXP in the constructor and not read anywhere in this class.
        /// </summary>
        public FAMILY_TYPE FamilyType
        {
            get;
            set;
        }

        public UI_DND_HIGHLIGHT_STATE UIDnDHighlightState
        {
            get { return (UI_DND_HIGHLIGHT_STATE)GetValue(UIDnDHighlightStateProperty); }
            set { SetValue(UIDnDHighlightStateProperty, value); }
        }

        private static void OnUIDnDHighlightStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // Unlike the status controls, this passes true, so the highlight change uses the
            // XAML's visual transitions.
            VisualStateManager.GoToState((source as Exp1Control), e.NewValue.ToString(), true);
        }

        private void gridRoot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute((Port_VM)this.DataContext);
            // Marking the event handled stops the press from bubbling, so enclosing elements do
            // not also react to the selection click.
            e.Handled = true;
        }

        //double click on button image should give the picker
        private void huggy_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // If DataContext is not a Port_VM, the command receives null.
            VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.PickPortModel.Execute(this.DataContext as Port_VM);
        }

        private void gridDevice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the second click of a double click acts. DataContext must be a Port_VM whose
            // configured device is a Device_VM, or the next lines dereference null.
            if (e.ClickCount == 2)
            {
                var portVM = this.DataContext as Port_VM;
                var deviceVM = portVM.ConfiguredDeviceVM as Device_VM;
                var propertyVM = deviceVM.PropertyVM;

                VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.ShowModelProperties.Execute(propertyVM);
            }
        }
        #endregion
    }
}
