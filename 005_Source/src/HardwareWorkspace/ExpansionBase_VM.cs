/*
 * Shared base for expansion device view models, which are always tagged with the EXP family. The
 * three lookup methods return null here, and Exp0_VM overrides the port lookup. AddEXPDevice walks
 * down a chain of expansions until it reaches the EXP0 at its end.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class ExpansionBase_VM : Device_VM
    {
        public readonly double DisplaySize;
        private Port_VM _expansionPortVM;

        public Port_VM ExpansionPortVM
        {
            get
            {
                return _expansionPortVM;
            }

            set
            {
                _expansionPortVM = value;
                RaisePropertyChanged("ExpansionPortVM");
            }
        }

        /// <summary>
        /// The same device is passed as both of the base constructor's last two arguments.
        /// </summary>
        public ExpansionBase_VM(DEVICE_MODEL model, Port_VM port, Elsalix.Rooster.Model.Device device)
            : base(model, port, device, device)
        { 
            Family = FAMILY_TYPE.EXP;
        }

        public virtual Port_VM GetFirstAvailblePortByFamily(FAMILY_TYPE family)
        {
            return null;
        }

        public virtual Device_VM GetFirstMatchingDeviceVM(Elsalix.Rooster.Model.Device device)
        {
            return null;
        }

        public virtual AudioPort_VM GetFirstMatchingAudioPortVM(AudioPort audioPort)
        {
            return null;
        }


        public void AddEXPDevice(DEVICE_MODEL model)
        {
            // An EXP0 adds the model to the port it sits on, and only while CanAddInputEXPs is
            // true; otherwise nothing is added. Any other expansion hands the request to the
            // expansion configured on its ExpansionPortVM, recursing until an EXP0 handles it.
            if (this.Model == DEVICE_MODEL.EXP0)
            {
                if (VMLocator.ConfigurationStatic.CanAddInputEXPs)
                {
                    PortVM.AddDevice(model);
                }
            }
            else
            {
                (ExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).AddEXPDevice(model);
            }
        }
    }
}
