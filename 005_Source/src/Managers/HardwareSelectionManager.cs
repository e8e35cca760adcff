/*
 * Tracks which hardware port is selected and keeps the selection state of that port's configured
 * device in step with it. SelectedPort raises a change notification on every assignment.
 * SelectPort and DeselectAll both set the old device back to NORMAL before the selection moves,
 * and a newly selected device is marked SELECTED_PRIMARY.
 */
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Interfaces;
using GalaSoft.MvvmLight;

namespace Elsalix.Rooster.ViewModel.Managers
{
    public class HardwareSelectionManager : ViewModelBase
    {
        #region FIELDS
        /// <summary>
        /// Backing field; assign through SelectedPort so bound views get the change notification.
        /// </summary>
        private Port_VM _selectedPort;
        #endregion

        #region INITIALIZATION
        public HardwareSelectionManager()
        {
            this.SelectedPort = null;
        }
        #endregion

        #region PROPERTIES
        public Port_VM SelectedPort
        {
            get { return _selectedPort; }
            set { _selectedPort = value; RaisePropertyChanged("SelectedPort"); }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Passing a different port or null while one is selected resets the old device to NORMAL
        /// and marks the new one SELECTED_PRIMARY; null leaves nothing selected. Passing the port
        /// that is already selected keeps it, raises the notification again and re-marks it
        /// SELECTED_PRIMARY.
        /// </summary>
        public void SelectPort(Port_VM port)
        {
            //if there is already another port selected
            if (this.SelectedPort != null && this.SelectedPort != port)
            {
                this.SelectedPort.ConfiguredDeviceVM.UISelectionState = UI_SELECTION_STATE.NORMAL;
                //if selecting a different device
                if (port != this.SelectedPort)
                {
                    this.SelectedPort = port;
                    if (this.SelectedPort != null)
                    {
                        this.SelectedPort.ConfiguredDeviceVM.UISelectionState = UI_SELECTION_STATE.SELECTED_PRIMARY;
                    }
                }
                else //de-selecting the device
                {
                    this.SelectedPort = null;
                }
            }
            else
            {
                this.SelectedPort = port;
                if (this.SelectedPort != null)
                {
                    this.SelectedPort.ConfiguredDeviceVM.UISelectionState = UI_SELECTION_STATE.SELECTED_PRIMARY;
                }
            }
        }

        /// <summary>
        /// Does nothing when no port is selected; otherwise the device is reset before the
        /// reference is dropped, because after that it can no longer be reached from here.
        /// </summary>
        public void DeselectAll()
        {
            if (this.SelectedPort != null)
            {
                this.SelectedPort.ConfiguredDeviceVM.UISelectionState = UI_SELECTION_STATE.NORMAL;
                this.SelectedPort = null;
            }
        }
        #endregion
    }
}
