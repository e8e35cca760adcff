/*
 * Models a main hardware unit with RAD, DR, logic and relay port collections, the analog input and
 * output nodes, and an expansion port (MyExpansionPortVM) that leads into a chain of expansion
 * units. Drop-target highlighting here covers only the RAD and DR ports before it recurses into
 * the chain. The free-port search tries local ports first. When configuration allows input
 * expansions and nothing is free, it asks the chain to add an EXP1 unit. Device and audio-port
 * lookups scan local ports first and then continue down the chain unless the attached expansion is
 * EXP0.
 */
using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
	public class Hal1_VM : HalBase_VM
	{
		#region Properties

        public ObservableCollection<Port_VM> Rads { get; set; }
        public ObservableCollection<Port_VM> DRs { get; set; }
        public ObservableCollection<Port_VM> Logics { get; set; }
        public ObservableCollection<Port_VM> Relays { get; set; }

		#endregion

		#region Construction

		public Hal1_VM(Device device, Host host)
            : base(device, host, 976d)
		{
            Rads = new ObservableCollection<Port_VM>();
            DRs = new ObservableCollection<Port_VM>();
            Logics = new ObservableCollection<Port_VM>();
            Relays = new ObservableCollection<Port_VM>();

			// Must run after the four collections above are created, because each port group is
			// built from one of them.
			setupPalettePortGroups();
		}

		#endregion

		#region Methods

		public override void HighlightDropTargets(string dragType, FAMILY_TYPE dragSourceFamily, Port_VM dragSourcePortVM, bool isRADPortDrag)
		{
			// Highlight dropable items.
            foreach (Port_VM port in Rads)
				(port.ConfiguredDeviceVM as Device_VM).HighlightAsDropTarget(dragType, dragSourceFamily, dragSourcePortVM, isRADPortDrag);

            foreach (Port_VM port in DRs)
                (port.ConfiguredDeviceVM as Device_VM).HighlightAsDropTarget(dragType, dragSourceFamily, dragSourcePortVM, isRADPortDrag);

            // Recursion into the expansion happens only when a device is configured on that port.
            if (MyExpansionPortVM.ConfiguredDeviceVM != null)
                (MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).HighlightDropTargets(dragType, dragSourceFamily, dragSourcePortVM, isRADPortDrag);
		}

		public override void UnhighlightDropTargets()
		{
			// Unhighlight dropable items.
            foreach (Port_VM port in Rads)
                (port.ConfiguredDeviceVM as Device_VM).UnhighlightAsDropTarget();

            foreach (Port_VM port in DRs)
                (port.ConfiguredDeviceVM as Device_VM).UnhighlightAsDropTarget();

            if (MyExpansionPortVM.ConfiguredDeviceVM != null)
                (MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).UnhighlightDropTargets();
		}

		protected override Port_VM GetFirstAvailblePortByFamily(FAMILY_TYPE family)
		{
			Port_VM portVM = null;

            if (family == FAMILY_TYPE.RAD)
            {
                // Look for an available port in our child devices.
                foreach (Port_VM port in Rads)
                {
                    // A free port is one whose configured device has model NONE. The cast assumes
                    // every port carries a Device_VM.
                    if ((port.ConfiguredDeviceVM as Device_VM).Model == DEVICE_MODEL.NONE)
                    {
                        portVM = port;
                        break;
                    }
                }

                // Next look in the child EXP device.
                if (portVM == null)
                    portVM = (MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstAvailblePortByFamily(family);
            }
            else if (family == FAMILY_TYPE.DR)
            {
                // Look for an available port in our child devices.
                foreach (Port_VM port in DRs)
                {
                    if ((port.ConfiguredDeviceVM as Device_VM).Model == DEVICE_MODEL.NONE)
                    {
                        portVM = port;
                        break;
                    }
                }

                // Next look in the child RAD devices.
                if (portVM == null)
                {
                    // A DR request falls back to an empty RAD port when every DR port is taken.
                    // For example, with all DRs in use and only the second RAD port empty, that
                    // RAD port is returned.
                    foreach (Port_VM port in Rads)
                    {
                        if ((port.ConfiguredDeviceVM as Device_VM).Model == DEVICE_MODEL.NONE)
                        {
                            portVM = port;
                            break;
                        }
                    }
                }

                // Next look in the child EXP device.
                if (portVM == null)
                    portVM = (MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstAvailblePortByFamily(family);
            }
            else if (family == FAMILY_TYPE.EXP && VMLocator.ConfigurationStatic.CanAddInputEXPs)
            {
                // EXP requests go straight to the chain. When CanAddInputEXPs is false no branch
                // serves them, and portVM stays null.
                portVM = (MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstAvailblePortByFamily(family);
            }

            // This is the last resort for any family still unplaced, including families that no
            // branch above searched. The attached expansion is asked to add an EXP1 device, and
            // the chain search is repeated once, so the result can still be null.
            if (portVM == null && VMLocator.ConfigurationStatic.CanAddInputEXPs)
            {
                (MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).AddEXPDevice(DEVICE_MODEL.EXP1);
                portVM = (MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstAvailblePortByFamily(family);
            }

			return portVM;
		}

		protected override Device_VM GetFirstMatchingDeviceVM(Device device)
		{
			Device_VM deviceVM = null;

            // Search for the device in the child device ports.
            foreach (Port_VM port in Rads)
            {
                // The search order is RAD ports, then DR ports, then the expansion chain, and the
                // first IsMatch wins.
                if ((port.ConfiguredDeviceVM as Device_VM).IsMatch(device))
                {
                    deviceVM = port.ConfiguredDeviceVM as Device_VM;
                    break;
                }
            }

            if (deviceVM != null)
                return deviceVM;

            foreach (Port_VM port in DRs)
            {
                if ((port.ConfiguredDeviceVM as Device_VM).IsMatch(device))
                {
                    deviceVM = port.ConfiguredDeviceVM as Device_VM;
                    break;
                }
            }

            if (deviceVM != null)
                return deviceVM;

            // An EXP0 device on the expansion port ends the search with null.
            if ((MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).Model != DEVICE_MODEL.EXP0)
                deviceVM = (MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstMatchingDeviceVM(device);

			return deviceVM;
		}

		protected override AudioPort_VM GetFirstMatchingAudioPortVM(AudioPort audioPort)
		{
			AudioPort_VM audioPortVM = null;

			foreach (PortGroup_VM portGroup in PortGroups)
			{
				foreach (Port_VM port in portGroup.Ports)
				{
					// A port can hold an AudioPort_VM, which is matched directly with IsMatch, or
					// a Rad_VM, which is asked to search its own audio ports. A match breaks the
					// inner loop and then the group loop below.
					if (port.ConfiguredDeviceVM is AudioPort_VM)
					{
						if ((port.ConfiguredDeviceVM as AudioPort_VM).IsMatch(audioPort))
						{
							audioPortVM = port.ConfiguredDeviceVM as AudioPort_VM;
							break;
						}
					}
					else if (port.ConfiguredDeviceVM is Rad_VM)
					{
						audioPortVM = (port.ConfiguredDeviceVM as Rad_VM).GetFirstMatchingAudioPortVM(audioPort);

						if (audioPortVM != null)
							break;
					}
				}

				if (audioPortVM != null)
					break;
			}

			if (audioPortVM != null)
				return audioPortVM;
			else
			{
                if ((MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).Model != DEVICE_MODEL.EXP0)
                    audioPortVM = (MyExpansionPortVM.ConfiguredDeviceVM as ExpansionBase_VM).GetFirstMatchingAudioPortVM(audioPort);
			}

			return audioPortVM;
		}

		/// <summary>
		/// Creates the port palette port groups, which are bindings for each port pin list.
		/// These are used for drag and drop ports.
		/// </summary>
		void setupPalettePortGroups()
		{
			PortGroups = new ObservableCollection<PortGroup_VM>();
			// The order of the groups sets the order the audio-port search walks them: analog
			// inputs, analog outputs, RADs, DRs, logic, then relays.
			PortGroups.Add(new PortGroup_VM(FAMILY_TYPE.ANALOG_INPUT, AnalogInputNodes));
			PortGroups.Add(new PortGroup_VM(FAMILY_TYPE.ANALOG_OUTPUT, AnalogOutputNodes));
            PortGroups.Add(new PortGroup_VM(FAMILY_TYPE.RAD, Rads));
            PortGroups.Add(new PortGroup_VM(FAMILY_TYPE.DR, DRs));
            PortGroups.Add(new PortGroup_VM(FAMILY_TYPE.LOGIC, Logics));
            PortGroups.Add(new PortGroup_VM(FAMILY_TYPE.RELAY, Relays));
		}

		#endregion
	}
}
