/*
 * Property window that builds its settings panel from the view model's ControlItemVM. Once the
 * window has loaded, it adds an editor control chosen by the item's type, then an optional enable
 * control, plus an optional label at the top. The added user controls set no DataContext in code
 * and so inherit this window's view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Enums;



using Elsalix.BridaNix.Controls;
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    public partial class HardwareControlWindow : PropertyWindow
    {
        #region Fields
        private HardwareControlProperty_VM _hardwareControlPropertyVM;
        #endregion //Fields

        #region Constructor
        public HardwareControlWindow(HardwareControlProperty_VM hardwareControlPropertyVM)
        {
            this._hardwareControlPropertyVM = hardwareControlPropertyVM;
            // DataContext is assigned before InitializeComponent so markup bindings resolve
            // against the view model from the start.
            this.DataContext = _hardwareControlPropertyVM;
            InitializeComponent();
        }
        #endregion //Constructor

        #region Event Handlers

        /// <summary>
        /// Loaded can fire again when the window returns to the visual tree; this flag keeps the
        /// controls from being added twice.
        /// </summary>
        private bool _loadedEventCalled = false;

        private void PropertyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled)
                return;
            //We needed the windows to load first before we could add the custom user controls 
            _loadedEventCalled = true;

            this.addHardwareControlSettings();
            
            

        }

        #endregion //Event Handlers

        #region Private Methods

        /// <summary>
        /// With no ControlItemVM nothing is added. Types outside the four cases get no editor but
        /// can still get the enable and label controls; e.g. a dynamic selector with both flags
        /// gives Label, DynamicSelectorControl, EnableControl.
        /// </summary>
        private void addHardwareControlSettings()
        {
            ControlItem_VM controlItemVM = _hardwareControlPropertyVM.ControlItemVM;
            if (controlItemVM != null)
            {
                switch (controlItemVM.Type)
                {
                    case CONTROL_TYPE.Boolean: this._stackpanelSettings.Children.Add(new BooleanControl()); break;
                    case CONTROL_TYPE.Command: this._stackpanelSettings.Children.Add(new CommandControl()); break;
                    case CONTROL_TYPE.Level: this._stackpanelSettings.Children.Add(new LevelControl()); break;
                    case CONTROL_TYPE.Selector:
                        if (controlItemVM.IsDynamicSelector == true)
                        {
                            this._stackpanelSettings.Children.Add(new DynamicSelectorControl());
                        }
                        else
                        {
                            this._stackpanelSettings.Children.Add(new StaticSelectorControl());
                        }
                        break;
                }

                if (controlItemVM.EnabledIsValid == true)
                {
                    this._stackpanelSettings.Children.Add(new EnableControl());
                }

                if (controlItemVM.LabelIsValid == true) 
                {
                    // Inserting at index 0 puts the label above the editor and enable controls
                    // already added.
                    this._stackpanelSettings.Children.Insert(0, new LabelControl());
                }
            }
        }
        #endregion //Private Methods
    }
}
